using Horizon.Model;
using UnityEngine;
using Valsania.Manager;
using Xunit;

/// <summary>Tasks: the list with its states, collecting a finished task's reward, and each task type's finish rule.</summary>
public class TaskTests
{
    [Fact]
    public void TheListShowsTheTasksAndAFinishedOneIsCollectedOnce()
    {
        // task 1 finished, task 3 collected, task 5 (100 gems) finished, the others open
        HostRun run = HostRun.PastIntro(("task1", 1), ("task3", 2), ("task5", 1));
        string output = run.Play("wait 3", "click EnterView/okBtn", "wait 6",
            "click GameView/taskBtn", "wait 1", "show",
            // the last row's button collects task 5; then the last button left is open task 4's
            "click TaskView/list/taskItem(Clone)/btn", "wait 0.5", "show",
            "click TaskView/list/taskItem(Clone)/btn", "wait 0.5", "show");

        string[] shows = HostRun.Shows(output);
        Assert.Contains("views: TaskView", shows[0]);
        Assert.Contains("taskItem(Clone)/nameText: First victory", shows[0]);
        Assert.Contains("taskItem(Clone)/nameText: Talent master", shows[0]);
        Assert.DoesNotContain("Watch a video", shows[0]);
        // five rows; the collected one shows no reward
        Assert.Equal(5, shows[0].Split("/nameText:").Length - 1);
        Assert.Equal(4, shows[0].Split("/jiangliText:").Length - 1);
        Assert.Contains("TaskView/gemText: 100", shows[0]);

        Assert.Contains("TaskView/gemText: 200", shows[1]);
        Assert.Equal(3, shows[1].Split("/jiangliText:").Length - 1);
        Assert.Contains("TaskView/gemText: 200", shows[2]);
        Assert.Equal(3, shows[2].Split("/jiangliText:").Length - 1);

        Assert.Equal(200, run.Int("zuanshi"));
        Assert.Equal(2, run.Int("task5"));
        Assert.Equal(0, run.Int("task4"));
        Assert.Equal(1, run.Int("task1"));
    }

    static bool Finishes(BaseTaskItem task, BaseTaskModel model, params object[] data)
    {
        PlayerPrefs.DeleteKey("task" + model.id);
        task.OnInit(model);
        task.Check(data);
        return task.taskFinishType == TaskFinishType.Finish && PlayerPrefs.GetInt("task" + model.id) == 1;
    }

    [Fact]
    public void EachTaskTypeFinishesOnlyOnItsOwnRule()
    {
        int difficulty = LevelManager.difficulty, level = LevelManager.currentFightLevel;
        int kills = KillEnemyCountManager.killEnemyCount, xunhua = KillEnemyCountManager.xunhuaEnemyCount, movies = WatchMovieManager.watchMovieCount;
        try
        {
            LevelManager.difficulty = 1;
            LevelManager.currentFightLevel = 5;
            KillEnemyCountManager.killEnemyCount = 20;
            KillEnemyCountManager.xunhuaEnemyCount = 7;
            WatchMovieManager.watchMovieCount = 2;

            // finish a level: the fight's difficulty and level
            Assert.True(Finishes(new FinishLevelTask(), new FinishLevelTaskModel { id = 901, diff = 1, level = 5 }));
            Assert.False(Finishes(new FinishLevelTask(), new FinishLevelTaskModel { id = 902, diff = 1, level = 6 }));
            Assert.False(Finishes(new FinishLevelTask(), new FinishLevelTaskModel { id = 903, diff = 0, level = 5 }));

            // kill an enemy: that enemy type on the difficulty
            Assert.True(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 911, diff = 1, enemyId = 3 }, 3));
            Assert.False(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 912, diff = 1, enemyId = 3 }, 2));
            Assert.False(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 913, diff = 0, enemyId = 3 }, 3));
            // kill a number of enemies on the difficulty
            Assert.True(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 914, diff = 1, isKillCount = true, killCount = 20 }, 1));
            Assert.False(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 915, diff = 1, isKillCount = true, killCount = 21 }, 1));
            Assert.False(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 916, diff = 0, isKillCount = true, killCount = 20 }, 1));
            // patrol kills count on any difficulty
            Assert.True(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 917, diff = 0, isXunhua = true, killCount = 7 }, 7));
            Assert.False(Finishes(new KillEnemyTask(), new KillEnemyTaskModel { id = 918, diff = 1, isXunhua = true, killCount = 8 }, 7));

            // watch videos: the count so far
            Assert.True(Finishes(new WatchMovieTask(), new WatchMovieTaskModel { id = 921, count = 2 }));
            Assert.False(Finishes(new WatchMovieTask(), new WatchMovieTaskModel { id = 922, count = 3 }));

            // strengthen: an upgrade of the other kind (characters vs talents) never finishes it
            Assert.False(Finishes(new StrengthenTask(), new StrengthenTaskModel { id = 931, strengthenType = 0 }, 1));
            Assert.False(Finishes(new StrengthenTask(), new StrengthenTaskModel { id = 932, strengthenType = 1 }, 0));

            // a finished or collected task keeps its state
            PlayerPrefs.SetInt("task941", 2);
            FinishLevelTask collected = new FinishLevelTask();
            collected.OnInit(new FinishLevelTaskModel { id = 941, diff = 1, level = 5 });
            collected.Check(new object[0]);
            Assert.Equal(TaskFinishType.Collect, collected.taskFinishType);
            Assert.Equal(2, PlayerPrefs.GetInt("task941"));
        }
        finally
        {
            LevelManager.difficulty = difficulty;
            LevelManager.currentFightLevel = level;
            KillEnemyCountManager.killEnemyCount = kills;
            KillEnemyCountManager.xunhuaEnemyCount = xunhua;
            WatchMovieManager.watchMovieCount = movies;
        }
    }
}
