/*
 * Pause menu. InitValue plays the pause sound, sets isPause and tapUI, stops the other entities'
 * animations and wires five buttons. The music and sound buttons toggle mute and mirror it on a
 * child marker. Back, replay and continue each restart those animations, hide the view and clear
 * isPause and tapUI. Then they go to the main view, send OpenLoadingView, or simply resume.
 */
using UnityEngine;
using Valsania.Manager;

public class PauseView : BaseView {


    public HButton musicBtn;        //音乐设置按钮
    public HButton soundBtn;        //音效设置按钮
    public HButton backBtn;         //回到主页
    public HButton replayBtn;       //重玩按钮
    public HButton continueBtn;     //继续游戏按钮


    // 绑定数据
    public override void ViewBind( ) {
        base.ViewBind( );
        RegisterAction( typeof( PauseViewAction ).Name );
    }

    // 加载界面
    public void InitValue( ) {
        Main.GetAudioManager().PlayAudio("audio/ui/pause", false, Camera.main.transform);
        Main.GetGameManager().isPause = true;
        // The first child of each audio button is the mute marker. It is shown while the matching
        // AudioManager flag is true and is re-read after each toggle, so it follows the new state.
        Transform muteMusicBtn = musicBtn.transform.GetChild(0);
        muteMusicBtn.gameObject.SetActive(AudioManager.isMusicMute);
        Transform muteSoundBtn = soundBtn.transform.GetChild(0);
        muteSoundBtn.gameObject.SetActive(AudioManager.isSoundMute);
        Main.GetSelfTeamManager().tapUI = true;
        Main.GetEntityManager().StopOthersAnimationWithoutEntity();
        musicBtn.onClickAction = (a) => {
            Main.GetAudioManager().SetMusicMute();
            muteMusicBtn.gameObject.SetActive(AudioManager.isMusicMute);
        };

        soundBtn.onClickAction = (a) => {
            Main.GetAudioManager().SetSoundMute();
            muteSoundBtn.gameObject.SetActive(AudioManager.isSoundMute);
        };

        backBtn.onClickAction = (a) => {
            Main.GetEntityManager().StartOthersAnimationWithoutEntity();
            Main.GetUIManager().HidePersistentView("PauseView");
            Main.GetGameManager().BackToMainView();
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetGameManager().isPause = false;
        };

        replayBtn.onClickAction = (a) => {
            //点击重玩时开始动画
            Main.GetEntityManager().StartOthersAnimationWithoutEntity();
            Main.GetUIManager().HidePersistentView("PauseView");
            // Clearing isFighting before OpenLoadingView matches the replay path in LoseView.
            Main.isFighting = false;
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetNotificationManager().SendNotification("OpenLoadingView");
            Main.GetGameManager().isPause = false;
        };

        continueBtn.onClickAction = (a) => {
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetEntityManager().StartOthersAnimationWithoutEntity();
            Main.GetUIManager().HidePersistentView("PauseView");
            Main.GetGameManager().isPause = false;
        };

    }
}
