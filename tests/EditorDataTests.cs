/*
 * Round-trips editor data. Each test builds skill, buff or task models in memory, saves them with
 * the editor writers, reads them back with the game's readers and compares them field by field.
 * The constructor points Application.dataPath at a fresh temporary folder and clears the Resources
 * cache. Dispose restores the shipped path and clears the cache again. xUnit builds a new instance
 * for every test, so each test writes into its own empty folder and reads only its own files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Horizon.BuffEditor;
using Horizon.Model;
using Horizon.SkillEditor;
using Horizon.TaskEditor;
using UnityEngine;
using Xunit;

/// <summary>The editors' writers and the game's readers agree on the skill, buff and task files.</summary>
public class EditorDataTests : IDisposable
{
    /// <summary>
    /// A new folder name per instance, so no test sees files another test wrote.
    /// </summary>
    readonly string _assets = Path.Combine(Path.GetTempPath(), "game-test-assets-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Field initializers run before the constructor body, so this captures the shipped path before
    /// the constructor replaces it.
    /// </summary>
    readonly string _shipped = Application.dataPath;

    public EditorDataTests()
    {
        Application.dataPath = _assets;
        // Clears cached Resources loads so that nothing read from the shipped path, or in an
        // earlier test, is returned from the new folder.
        Resources.ClearCache();
    }

    public void Dispose()
    {
        Application.dataPath = _shipped;
        Resources.ClearCache();
    }

    [Fact]
    public void SkillReadsBackWithEventsOfSeveralTypes()
    {
        // Skill 9901 has one animation and one event container at 0.3 s, holding an attack, a
        // missile, an add-buff and a play-audio event, in that order.
        SkillResourceModel skill = new SkillResourceModel { skillID = 9901 };
        skill.animationListModel.skillAnimationModelList.Add(new SkillAnimationResourceModel { skillAnimationName = "attack", length = 0.8f });
        SkillEventContainerModel container = new SkillEventContainerModel { time = 0.3f };
        container.skillEventList.Add(new AttackSkillEventModel { eventType = SkillEventType.Attack, areaShapeInfo = new RoundShape { radius = 2.5f }, hitCount = 2 });
        container.skillEventList.Add(new MissileSkillEventModel { eventType = SkillEventType.Missile, missileName = "Go/missile/arrow", speed = 12f });
        AddBuffSkillEventModel addBuff = new AddBuffSkillEventModel { eventType = SkillEventType.AddBuff };
        addBuff.buffList.Add(new BuffItemInSkillEvent { buffID = 10025, numbers = 1 });
        container.skillEventList.Add(addBuff);
        container.skillEventList.Add(new PlayAudioSkillEventModel { eventType = SkillEventType.PlayAudio, audioPath = "audio/ui/win" });
        skill.eventListModel.skillEventContainerListModel.Add(container);
        skill.propertyModel.cd = 4f;
        skill.propertyModel.nameTranslateID = 61001;

        SkillDataSaveHelper.SaveSkillData(skill);
        // The save puts the file at Resources/skill/<skillID>.txt under dataPath. The reader takes
        // that full path rather than the id.
        SkillResourceModel back = SkillDataReadHelper.ReadSkillData(_assets + "/Resources/skill/9901.txt");

        Assert.Equal(9901, back.skillID);
        Assert.Equal("attack", back.animationListModel.skillAnimationModelList[0].skillAnimationName);
        Assert.Equal(0.8f, back.animationListModel.skillAnimationModelList[0].length);
        // The events come back in saved order. The exact-type checks below mean the reader must
        // rebuild each concrete event class, not only the base model.
        List<BaseSkillEventModel> events = back.eventListModel.skillEventContainerListModel[0].skillEventList;
        Assert.Equal(0.3f, back.eventListModel.skillEventContainerListModel[0].time);
        AttackSkillEventModel attack = Assert.IsType<AttackSkillEventModel>(events[0]);
        // The area shape is also rebuilt as its concrete RoundShape.
        Assert.Equal(2.5f, Assert.IsType<RoundShape>(attack.areaShapeInfo).radius);
        Assert.Equal(2, attack.hitCount);
        MissileSkillEventModel missile = Assert.IsType<MissileSkillEventModel>(events[1]);
        Assert.Equal("Go/missile/arrow", missile.missileName);
        Assert.Equal(12f, missile.speed);
        Assert.Equal(10025, Assert.IsType<AddBuffSkillEventModel>(events[2]).buffList[0].buffID);
        Assert.Equal("audio/ui/win", Assert.IsType<PlayAudioSkillEventModel>(events[3]).audioPath);
        Assert.Equal(4f, back.propertyModel.cd);
        Assert.Equal(61001, back.propertyModel.nameTranslateID);
        // A path with no file yields null rather than an exception.
        Assert.Null(SkillDataReadHelper.ReadSkillData(_assets + "/Resources/skill/missing.txt"));
    }

    [Fact]
    public void BuffOfEachTypeReadsBack()
    {
        // One buff per type, with ids 9801 to 9806. The halo and clear buffs refer to 9801 and
        // 9805 by id.
        BaseBuffModel[] buffs =
        {
            new AttributeBuffModel { id = 9801, buffType = BuffType.Attribute, duration = 3f, interval = 1f, max = 2,
                buffItemList = new AttributeBuffItem { attributeType = AttributeType.PHYSICS_AP, value = 15, isAdd = true } },
            new HaloBuffModel { id = 9802, buffType = BuffType.Halo, areaShapeInfo = new RoundShape { radius = 3f },
                haloBuffItemList = { new HaloBuffItem { targetNumber = 2, buffID = 9801 } } },
            new ImmuneBuffModel { id = 9803, buffType = BuffType.Immune, once = true },
            new ShieldBuffModel { id = 9804, buffType = BuffType.Shield, hp = 40f, isPrecent = false },
            new StateBuffModel { id = 9805, buffType = BuffType.State, animation = "dizzy", stateBuffType = StateBuffType.DamageAddBlood, addBloodPercent = 30 },
            new ClearBuffModel { id = 9806, buffType = BuffType.Clear, clearBuffIDList = { 9801, 9805 } },
        };
        foreach (BaseBuffModel buff in buffs)
        {
            // These base fields are set on every buff, so each type's writer must keep them. They
            // are checked on 9801 and 9806.
            buff.effect = "Go/buff/effect";
            buff.endBuffList.Add(9803);
            BuffFileWriter.Save(buff);
        }
        // Cleared after all six files are written and before any read by id, so those reads see
        // this test's files.
        Resources.ClearCache();

        AttributeBuffModel attribute = Assert.IsType<AttributeBuffModel>(BuffFileReader.Read(9801));
        Assert.Equal(3f, attribute.duration);
        Assert.Equal(AttributeType.PHYSICS_AP, attribute.buffItemList.attributeType);
        Assert.Equal(15, attribute.buffItemList.value);
        Assert.Equal(new List<int> { 9803 }, attribute.endBuffList);
        HaloBuffModel halo = Assert.IsType<HaloBuffModel>(BuffFileReader.Read(9802));
        Assert.Equal(3f, Assert.IsType<RoundShape>(halo.areaShapeInfo).radius);
        Assert.Equal(9801, halo.haloBuffItemList[0].buffID);
        Assert.True(Assert.IsType<ImmuneBuffModel>(BuffFileReader.Read(9803)).once);
        // Reads the same buff file, Resources/buff/<id>.txt, by full path instead of by id.
        ShieldBuffModel shield = Assert.IsType<ShieldBuffModel>(BuffFileReader.ReadSkillData(_assets + "/Resources/buff/9804.txt"));
        Assert.Equal(40f, shield.hp);
        Assert.False(shield.isPrecent);
        StateBuffModel state = Assert.IsType<StateBuffModel>(BuffFileReader.Read(9805));
        Assert.Equal("dizzy", state.animation);
        Assert.Equal(30, state.addBloodPercent);
        Assert.Equal(new List<int> { 9801, 9805 }, Assert.IsType<ClearBuffModel>(BuffFileReader.Read(9806)).clearBuffIDList);
        Assert.Equal("Go/buff/effect", BuffFileReader.Read(9806).effect);
        // An id with no file gives null.
        Assert.Null(BuffFileReader.Read(9899));
    }

    [Fact]
    public void TaskListOfEachTypeReadsBack()
    {
        // The fresh folder has no task file yet, so the reader returns null.
        Assert.Null(TaskFileReader.Read());
        // All tasks go to one file as a list. The reader takes no id and returns the whole list.
        TaskFileWriter.Save(new List<BaseTaskModel>
        {
            new FinishLevelTaskModel { id = 1, taskType = TaskType.FINISH_LEVEL, jinbi = 50, isJinbi = true, diff = 1, level = 3 },
            new KillEnemyTaskModel { id = 2, taskType = TaskType.KILL_ENEMY, zuanshi = 5, isKillCount = true, enemyId = 3, killCount = 20 },
            new StrengthenTaskModel { id = 3, taskType = TaskType.STRENGTHEN, strengthenType = 1 },
            new WatchMovieTaskModel { id = 4, taskType = TaskType.WATCH_MOVIE, count = 2, icon = "Tex/UI/TaskView/jinbi" },
        });
        Resources.ClearCache();

        List<BaseTaskModel> tasks = TaskFileReader.Read();

        // Four tasks come back in saved order, each rebuilt as its own concrete class.
        Assert.Equal(4, tasks.Count);
        FinishLevelTaskModel finish = Assert.IsType<FinishLevelTaskModel>(tasks[0]);
        Assert.True(finish.isJinbi);
        Assert.Equal(50, finish.jinbi);
        Assert.Equal(3, finish.level);
        KillEnemyTaskModel kill = Assert.IsType<KillEnemyTaskModel>(tasks[1]);
        Assert.Equal(5, kill.zuanshi);
        Assert.True(kill.isKillCount);
        Assert.Equal(20, kill.killCount);
        Assert.Equal(1, Assert.IsType<StrengthenTaskModel>(tasks[2]).strengthenType);
        WatchMovieTaskModel watch = Assert.IsType<WatchMovieTaskModel>(tasks[3]);
        Assert.Equal(2, watch.count);
        Assert.Equal("Tex/UI/TaskView/jinbi", watch.icon);
    }
}
