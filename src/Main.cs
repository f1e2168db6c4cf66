/*
 * Awake sets up the whole game in a fixed order: it stores itself and a UIManager from the same
 * object, loads every config table, constructs all managers, then calls OnInit on them one by one.
 * Other code reaches each manager through Main's static getters. Update then ticks the entity,
 * own-team and audio managers once a frame, in that order, with the frame's delta time.
 */
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;

/// <summary>
/// The start: loads the configs, creates the managers (kept here before their OnInit runs, since
/// the inits call back into Main) and drives their per-frame updates.
/// </summary>
public class Main : MonoBehaviour
{
    public static bool isFighting;

    public RectTransform mainCanvasRectTransform;

    public CanvasScaler canvasScaler;

    // The two scene lines between which enemies spawn.
    public Transform topLine;

    public Transform downLine;

    /// <summary>
    /// Static, so these outlive the component: a later Main's Awake overwrites each one, and the
    /// getters return null until the first Awake has run.
    /// </summary>
    private static Main _instance;
    private static UIManager _uiManager;
    private static NotificationCenter _notificationManager;
    private static AudioManager _audioManager;
    private static ResourceManager _resourceManager;
    private static EntityManager _entityManager;
    private static SelfTeamManager _selfTeamManager;
    private static MyGameManager _gameManager;
    private static TalentManager _talentManager;
    private static NewTeachManager _newTeachManager;
    private static StoryManager _storyManager;
    private static TaskManager _taskManager;
    private static EnemyTeamManager _enemyTeamManager;

    public static Main GetInstance() { return _instance; }
    public static UIManager GetUIManager() { return _uiManager; }
    public static NotificationCenter GetNotificationManager() { return _notificationManager; }
    public static AudioManager GetAudioManager() { return _audioManager; }
    public static ResourceManager GetResourceManager() { return _resourceManager; }
    public static EntityManager GetEntityManager() { return _entityManager; }
    public static SelfTeamManager GetSelfTeamManager() { return _selfTeamManager; }
    public static MyGameManager GetGameManager() { return _gameManager; }
    public static TalentManager GetTalentManager() { return _talentManager; }
    public static NewTeachManager GetNewTeachManager() { return _newTeachManager; }
    public static StoryManager GetStoryManager() { return _storyManager; }
    public static TaskManager GetTaskManager() { return _taskManager; }
    public static EnemyTeamManager GetEnemyTeamManager() { return _enemyTeamManager; }

    void Awake()
    {
        // Set first, so GetInstance already works for code that the rest of Awake calls.
        _instance = this;
        _uiManager = GetComponent<UIManager>();
        if (_uiManager == null)
        {
            _uiManager = gameObject.AddComponent<UIManager>();
        }
        // The tables are loaded before any manager is constructed or initialised, so manager code
        // run below finds them already loaded.
        new TranslateConfigLoader().loadConfigData();
        new CharacterInfoConfigLoader().loadConfigData();
        new CharacterPropertyConfigLoader().loadConfigData();
        new EnemyLevelProperyConfigLoader().loadConfigData();
        new GameLevelConfigLoader().loadConfigData();
        new LevelDropConfigLoader().loadConfigData();
        new ShopArticleConfigLoader().loadConfigData();
        new StrategyTipsConfigLoader().loadConfigData();

        _notificationManager = new NotificationCenter();
        _audioManager = new AudioManager();
        _resourceManager = new ResourceManager();
        _entityManager = new EntityManager();
        _selfTeamManager = new SelfTeamManager();
        _gameManager = new MyGameManager();
        _talentManager = new TalentManager();
        _newTeachManager = new NewTeachManager();
        _storyManager = new StoryManager();
        _taskManager = new TaskManager();
        _enemyTeamManager = new EnemyTeamManager();

        // All managers are constructed before any OnInit runs. An OnInit that fetches another
        // manager through Main therefore gets an object, even if that manager's own OnInit comes
        // later. The resource, entity and story managers get no OnInit here.
        _notificationManager.OnInit();
        _audioManager.OnInit();
        _selfTeamManager.OnInit();
        _gameManager.OnInit();
        _talentManager.OnInit();
        _newTeachManager.OnInit();
        _taskManager.OnInit();
        _enemyTeamManager.OnInit(topLine, downLine);
        new WatchMovieManager().OnInit();
    }

    void Update()
    {
        _entityManager.OnUpdate(Time.deltaTime);
        _selfTeamManager.Update(Time.deltaTime);
        _audioManager.OnUpdate();
    }

    public void CloseBloom()
    {
        // Needs a camera tagged MainCamera, or Camera.main is null and this throws. A camera
        // without a BloomRenderer is left unchanged.
        BloomRenderer bloom = Camera.main.GetComponent<BloomRenderer>();
        if (bloom != null)
        {
            bloom.enabled = false;
        }
    }
}
