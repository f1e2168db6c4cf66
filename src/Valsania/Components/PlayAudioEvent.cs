/*
 * Skill event that plays the model's audio path through the audio manager on start, attached to
 * the main camera's transform.
 */
using Valsania.Manager;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
    public class PlayAudioEvent : BaseSAEvent
    {
        public PlayAudioEvent() 
        {
            skillEventType = SkillEventType.PlayAudio;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            PlayAudioSkillEventModel playAudioModel = model as PlayAudioSkillEventModel;
            Main.GetAudioManager().PlayAudio(playAudioModel.audioPath, false, Camera.main.transform, false);
        }
    }
}
