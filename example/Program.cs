// Example of the framework's public calls: UIManager's view and popup stacks, the confirmation dialog,
// localized strings (DataStr), and the editors' skill, buff and task files read back by the game's readers.
using System;
using System.Collections.Generic;
using System.IO;
using Horizon.BuffEditor;
using Horizon.Model;
using Horizon.SkillEditor;
using Horizon.TaskEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

/// <summary>
/// Example drives the framework through its public calls only, printing each result to the console
/// so a run can be compared line by line.
/// </summary>
public static class Example
{
    /// <summary>
    /// Views runs before EditorFiles, and the temporary prefs folder is removed once both have
    /// finished.
    /// </summary>
    public static void Main()
    {
        // A fresh save, so the run neither reads nor changes the player's own.
        PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "example-prefs-" + Guid.NewGuid().ToString("N"));
        Views();
        Console.WriteLine();
        EditorFiles();
        // The folder exists only if something wrote preferences during the run, and
        // Directory.Delete throws on a missing path, so it is checked first.
        if (Directory.Exists(PlayerPrefs.Folder))
        {
            Directory.Delete(PlayerPrefs.Folder, true);
        }
    }

    /// <summary>
    /// The host builds the scene, then three seconds of frames pass before Main is asked for its
    /// UIManager.
    /// </summary>
    static void Views()
    {
        Console.WriteLine("== UI framework and localized strings");
        Program.BuildScene();   // host's scene: the UI roots, cameras and Main (which adds UIManager)
        EngineLoop.Run(3f);
        // global:: is needed because inside Example the bare name Main means the Example.Main
        // method, not the Main component type.
        UIManager ui = global::Main.GetUIManager();

        Console.WriteLine("app language: " + SystemLanguage.GetAppLanguage());
        // Three lookups: a key that has a translation, a key that exists only in English, and a
        // key that does not exist, so the console shows what getLocalString gives in each case.
        Console.WriteLine("home_title -> " + DataStr.getLocalString("home_title"));
        Console.WriteLine("notice (en only) -> " + DataStr.getLocalString("notice"));
        Console.WriteLine("nothing (no such key) -> " + DataStr.getLocalString("nothing"));

        // Each open or close call below is followed by one second of frames, so the view's
        // transition has run before Stack reads the manager's state.
        ui.OpenView("HomeSceneView");
        EngineLoop.Run(1f);
        Console.WriteLine("HomeSceneView title (DUILocalize): " + Find("HomeSceneView/Title").GetComponent<Text>().text);
        Stack(ui, "OpenView HomeSceneView");
        // A second view is pushed over HomeSceneView, and then a popup goes above it. ClosePopup
        // and CloseView undo these in reverse order, so the console shows the stack grow and
        // shrink.
        ui.OpenView("EntityTipView");
        EngineLoop.Run(1f);
        Stack(ui, "OpenView EntityTipView");
        ui.OpenPopup("ConfirmationCloseView");
        EngineLoop.Run(1f);
        Stack(ui, "OpenPopup ConfirmationCloseView");
        ui.ClosePopup();
        EngineLoop.Run(1f);
        Stack(ui, "ClosePopup");
        ui.CloseView();
        EngineLoop.Run(1f);
        Stack(ui, "CloseView");

        // ShowConfirmationOkCancel returns the dialog's GameObject, which Label then searches by
        // child name. The callback prints whichever button the player pressed.
        GameObject dialog = ui.ShowConfirmationOkCancel(DataStr.getLocalString("confirm_title"), DataStr.getLocalString("confirm_content"), true,
            BasePopupView.PopupView_Type.OK_CANCEL, DataStr.getLocalString("ok"), DataStr.getLocalString("cancel"),
            (button, param) => Console.WriteLine("confirmation callback: " + button));
        EngineLoop.Run(1f);
        Console.WriteLine("dialog: " + Label(dialog, "TitleText") + " / " + Label(dialog, "ContentText") + " [" + Label(dialog, "OkText") + "] [" + Label(dialog, "CancelText") + "]");
        Stack(ui, "ShowConfirmationOkCancel");
        // The click is built on EventSystem.current, which exists because BuildScene adds an
        // EventSystem. Only pointerClickHandler is sent, not the down and up events the host's
        // Click sends.
        PointerEventData click = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(Horizon.Util.GetObjectExactMatch(dialog, "OKBtn"), click, ExecuteEvents.pointerClickHandler);
        EngineLoop.Run(1f);
        // This Stack call shows whether pressing OK closed the dialog and ran the callback line
        // above.
        Stack(ui, "click OKBtn");
    }

    /// <summary>
    /// Find searches by path under UIMainRoot. Stack treats a null result as "not shown".
    /// </summary>
    static GameObject Find(string path)
    {
        return Horizon.Util.GetObjectExactMatch(GameObject.Find("UIMainRoot"), path);
    }

    static string Label(GameObject root, string name)
    {
        return Horizon.Util.GetObjectExactMatch(root, name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Stack prints one line per step: how many views are on the stack, the top view's name, the
    /// active popup's name ("-" when there is none), and which of the four known views are active
    /// in the hierarchy.
    /// </summary>
    static void Stack(UIManager ui, string step)
    {
        ViewInfo top = ui.GetTopStackView();
        GameObject popup = ui.GetActivePopup();
        List<string> shown = new List<string>();
        foreach (string name in new[] { "HomeSceneView", "EntityTipView", "ConfirmationCloseView", "ConfirmationView" })
        {
            GameObject go = Find(name);
            if (go != null && go.activeInHierarchy)
            {
                shown.Add(name);
            }
        }
        Console.WriteLine(step + ": views on stack " + ui.TotalViewsOnStack + ", top " + (top == null ? "-" : top.viewName)
            + ", popup " + (popup == null ? "-" : popup.name) + ", shown [" + string.Join(", ", shown) + "]");
    }

    /// <summary>
    /// EditorFiles points Application.dataPath at an empty temporary folder, so the editors'
    /// writers and the game's readers work on files of this run only. Resources.ClearCache is
    /// called after each change of folder and after writing.
    /// </summary>
    static void EditorFiles()
    {
        Console.WriteLine("== Editor data files (skill, buff, task)");
        string shipped = Application.dataPath;
        string assets = Path.Combine(Path.GetTempPath(), "example-assets-" + Guid.NewGuid().ToString("N"));
        Application.dataPath = assets;
        Resources.ClearCache();
        Console.WriteLine("data folder: " + assets);

        // These ids have not been saved yet in the fresh folder, so these lines show what each
        // reader returns for missing data.
        Console.WriteLine("missing skill 9999 -> " + Show(SkillDataReadHelper.ReadSkillData(9999)));
        Console.WriteLine("missing buff 9899 -> " + Show(BuffFileReader.Read(9899)));
        Console.WriteLine("missing task list -> " + (TaskFileReader.Read() == null ? "null" : "a list"));

        // Skill 9901 gets one animation and one event container at 0.3s holding five events. Its
        // AddBuff event refers to buff 9801, which is saved below.
        SkillResourceModel skill = new SkillResourceModel { skillID = 9901 };
        skill.propertyModel.cd = 4f;
        skill.animationListModel.skillAnimationModelList.Add(new SkillAnimationResourceModel { skillAnimationName = "attack", length = 0.8f });
        SkillEventContainerModel container = new SkillEventContainerModel { time = 0.3f };
        container.skillEventList.Add(new AttackSkillEventModel { eventType = SkillEventType.Attack, areaShapeInfo = new RoundShape { radius = 2.5f }, hitCount = 2 });
        container.skillEventList.Add(new MissileSkillEventModel { eventType = SkillEventType.Missile, missileName = "Go/missile/arrow", speed = 12f });
        AddBuffSkillEventModel addBuff = new AddBuffSkillEventModel { eventType = SkillEventType.AddBuff };
        addBuff.buffList.Add(new BuffItemInSkillEvent { buffID = 9801, numbers = 1 });
        container.skillEventList.Add(addBuff);
        container.skillEventList.Add(new EffectSkillEventModel { eventType = SkillEventType.Effect, effectName = "Effect/hit", socket = 2 });
        container.skillEventList.Add(new SkillFinishSkillEventModel { eventType = SkillEventType.SkillFinish });
        skill.eventListModel.skillEventContainerListModel.Add(container);
        SkillDataSaveHelper.SaveSkillData(skill);

        // There is one buff per model subclass. Halo 9802 gives buff 9801 to 2 targets, and Clear
        // 9806 removes 9801 and 9805, so the ids point at each other.
        BaseBuffModel[] buffs =
        {
            new AttributeBuffModel { id = 9801, buffType = BuffType.Attribute, duration = 3f, interval = 1f, max = 2,
                buffItemList = new AttributeBuffItem { attributeType = AttributeType.PHYSICS_AP, value = 15, isAdd = true } },
            new HaloBuffModel { id = 9802, buffType = BuffType.Halo, areaShapeInfo = new RoundShape { radius = 3f },
                haloBuffItemList = { new HaloBuffItem { targetNumber = 2, buffID = 9801 } } },
            new ImmuneBuffModel { id = 9803, buffType = BuffType.Immune, once = true },
            new ShieldBuffModel { id = 9804, buffType = BuffType.Shield, hp = 40f },
            new StateBuffModel { id = 9805, buffType = BuffType.State, animation = "dizzy", stateBuffType = StateBuffType.DamageAddBlood, addBloodPercent = 30 },
            new ClearBuffModel { id = 9806, buffType = BuffType.Clear, clearBuffIDList = { 9801, 9805 } },
        };
        foreach (BaseBuffModel buff in buffs)
        {
            BuffFileWriter.Save(buff);
        }

        // All four tasks are written in one call as a single list, unlike skills and buffs, which
        // are saved one id at a time.
        TaskFileWriter.Save(new List<BaseTaskModel>
        {
            new FinishLevelTaskModel { id = 1, taskType = TaskType.FINISH_LEVEL, jinbi = 50, isJinbi = true, diff = 1, level = 3 },
            new KillEnemyTaskModel { id = 2, taskType = TaskType.KILL_ENEMY, zuanshi = 5, enemyId = 3, isKillCount = true, killCount = 20 },
            new StrengthenTaskModel { id = 3, taskType = TaskType.STRENGTHEN, strengthenType = 1 },
            new WatchMovieTaskModel { id = 4, taskType = TaskType.WATCH_MOVIE, count = 2, icon = "Tex/UI/TaskView/jinbi" },
        });
        Resources.ClearCache();
        // Ordinal sorting makes the printed file order the same on every file system, whatever
        // order GetFiles enumerates in.
        string[] files = Directory.GetFiles(assets, "*.txt", SearchOption.AllDirectories);
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            Console.WriteLine("saved " + Path.GetRelativePath(assets, file));
        }

        Console.WriteLine("skill 9901 -> " + Show(SkillDataReadHelper.ReadSkillData(9901)));
        foreach (BaseBuffModel buff in buffs)
        {
            Console.WriteLine("buff " + buff.id + " -> " + Show(BuffFileReader.Read(buff.id)));
        }
        // Read is iterated without a null check here: the list was just saved, unlike the
        // missing-list call above.
        foreach (BaseTaskModel task in TaskFileReader.Read())
        {
            Console.WriteLine("task -> " + Show(task));
        }

        // dataPath is restored and the cache cleared before the temporary folder is deleted, so
        // later loads go back to the shipped data.
        Application.dataPath = shipped;
        Resources.ClearCache();
        Directory.Delete(assets, true);
    }

    /// <summary>
    /// Show reads only the first animation and the first event container, which is all that skill
    /// 9901 holds. Index 0 needs both lists to be non-empty.
    /// </summary>
    static string Show(SkillResourceModel skill)
    {
        if (skill == null)
        {
            return "null";
        }
        SkillAnimationResourceModel anim = skill.animationListModel.skillAnimationModelList[0];
        SkillEventContainerModel container = skill.eventListModel.skillEventContainerListModel[0];
        List<string> events = new List<string>();
        foreach (BaseSkillEventModel e in container.skillEventList)
        {
            events.Add(Show(e));
        }
        return "id " + skill.skillID + ", cd " + skill.propertyModel.cd + ", animation " + anim.skillAnimationName + " " + anim.length
            + "s, events at " + container.time + "s: " + string.Join("; ", events);
    }

    /// <summary>
    /// The shape is cast to RoundShape because that is what was saved. SkillFinish has no case and
    /// prints its eventType through the default branch.
    /// </summary>
    static string Show(BaseSkillEventModel e)
    {
        switch (e)
        {
            case AttackSkillEventModel a: return "Attack round r=" + ((RoundShape)a.areaShapeInfo).radius + " hits " + a.hitCount;
            case MissileSkillEventModel m: return "Missile " + m.missileName + " speed " + m.speed;
            case AddBuffSkillEventModel b: return "AddBuff " + b.buffList[0].buffID;
            case EffectSkillEventModel f: return "Effect " + f.effectName + " socket " + f.socket;
            default: return e.eventType.ToString();
        }
    }

    /// <summary>
    /// case null comes first, so a missing buff prints "null" instead of reaching buff.buffType in
    /// the default branch.
    /// </summary>
    static string Show(BaseBuffModel buff)
    {
        switch (buff)
        {
            case null: return "null";
            case AttributeBuffModel a: return "Attribute " + a.buffItemList.attributeType + " +" + a.buffItemList.value + ", " + a.duration + "s every " + a.interval + "s, max " + a.max;
            case HaloBuffModel h: return "Halo round r=" + ((RoundShape)h.areaShapeInfo).radius + ", gives buff " + h.haloBuffItemList[0].buffID + " to " + h.haloBuffItemList[0].targetNumber;
            case ImmuneBuffModel i: return "Immune once=" + i.once;
            case ShieldBuffModel s: return "Shield hp " + s.hp;
            case StateBuffModel s: return "State " + s.stateBuffType + " animation " + s.animation + " " + s.addBloodPercent + "%";
            case ClearBuffModel c: return "Clear buffs " + string.Join(",", c.clearBuffIDList);
            default: return buff.buffType.ToString();
        }
    }

    /// <summary>
    /// The head shows jinbi when isJinbi is set, else zuanshi. For example, task 1 (isJinbi true,
    /// jinbi 50) prints "1 FINISH_LEVEL reward 50 jinbi".
    /// </summary>
    static string Show(BaseTaskModel task)
    {
        string head = task.id + " " + task.taskType + " reward " + (task.isJinbi ? task.jinbi + " jinbi" : task.zuanshi + " zuanshi");
        switch (task)
        {
            case FinishLevelTaskModel f: return head + ", finish level " + f.level + " (difficulty " + f.diff + ")";
            case KillEnemyTaskModel k: return head + ", kill " + k.killCount + " of enemy " + k.enemyId;
            case StrengthenTaskModel s: return head + ", strengthen type " + s.strengthenType;
            case WatchMovieTaskModel w: return head + ", watch " + w.count + " movies, icon " + w.icon;
            default: return head;
        }
    }
}
