/*
 * Drives the UI manager on a hand-built object tree. Each open or close is followed by one second
 * of EngineLoop, so the transition finishes before the stack depth, top view and visibility are
 * checked. The second test switches the saved app language through PlayerPrefs and checks how
 * DataStr resolves keys: first the chosen language, then English, then the key itself with an @_
 * prefix.
 */
using Horizon;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

/// <summary>The UI framework's view and popup stacks (UIManager alone, no Main) and DataStr's fallback rules.</summary>
public class FrameworkTests
{
    /// <summary>
    /// Parents without keeping world position; a null parent leaves the object at the scene root.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    static bool Shown(GameObject root, string name)
    {
        GameObject go = Util.GetObjectExactMatch(root, name);
        // A missing object, or one under an inactive parent, counts as not shown.
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void ViewsStackAndAPopupClosesBackToTheView()
    {
        // Clears engine state left by earlier tests before building the tree.
        EngineLoop.Reset();
        // The objects UIManager.Awake looks up by name.
        GameObject uiRoot = Child(null, "UIMainRoot");
        GameObject mainCanvas = Child(uiRoot, "MainCanvas");
        Child(mainCanvas, "Root");
        Child(mainCanvas, "LeftPos");
        Child(mainCanvas, "RightPos");
        Child(uiRoot, "FrontCanvas");
        Child(null, "NGUI Root");
        Child(null, "UICamera").AddComponent<Camera>();
        UIManager ui = Child(null, "UIManager").AddComponent<UIManager>();

        // HomeSceneView is the stack's home: the only first view that sends nothing through Main.
        ui.OpenView("HomeSceneView");
        EngineLoop.Run(1f);
        Assert.Equal("主界面", Util.GetObjectExactMatch(uiRoot, "HomeSceneView/Title").GetComponent<UnityEngine.UI.Text>().text);
        ui.OpenView("EntityTipView");
        EngineLoop.Run(1f);
        Assert.Equal(2, ui.TotalViewsOnStack);
        Assert.Equal("EntityTipView", ui.GetTopStackView().viewName);
        // Opening a second view hides the one below it.
        Assert.False(Shown(uiRoot, "HomeSceneView"));

        ui.OpenPopup("ConfirmationCloseView");
        EngineLoop.Run(1f);
        Assert.True(ui.HasPopupOpen);
        Assert.Equal("ConfirmationCloseView", ui.GetActivePopup().name);
        Assert.True(Shown(uiRoot, "ConfirmationCloseView"));
        // A popup lays over the top view, and that view stays shown.
        Assert.True(Shown(uiRoot, "EntityTipView"));

        ui.ClosePopup();
        EngineLoop.Run(1f);
        Assert.False(ui.HasPopupOpen);
        Assert.False(Shown(uiRoot, "ConfirmationCloseView"));
        Assert.Equal("EntityTipView", ui.GetTopStackView().viewName);
        Assert.True(ui.IsViewShow("EntityTipView"));

        // Popping the top view shows HomeSceneView again, and the count drops from 2 to 1.
        ui.CloseView();
        EngineLoop.Run(1f);
        Assert.Equal(1, ui.TotalViewsOnStack);
        Assert.Equal("HomeSceneView", ui.GetTopStackView().viewName);
        Assert.True(Shown(uiRoot, "HomeSceneView"));
        Assert.False(Shown(uiRoot, "EntityTipView"));
    }

    [Fact]
    public void LocalizedStringsFallBackToEnglishThenToTheKey()
    {
        try
        {
            // No saved choice: the app language is zh_CN.
            PlayerPrefs.DeleteKey(SystemLanguage.APP_LANG);
            Assert.Equal("zh_CN", SystemLanguage.GetAppLanguage());
            Assert.Equal("确定", DataStr.getLocalString("ok"));
            // This key has no Chinese entry, so the English text is returned.
            Assert.Equal("Notice", DataStr.getLocalString("notice"));
            // A key found in neither language comes back as @_ plus the key.
            Assert.Equal("@_nothing", DataStr.getLocalString("nothing"));

            PlayerPrefs.SetString(SystemLanguage.APP_LANG, "en");
            Assert.Equal("OK", DataStr.getLocalString("ok"));
            Assert.Equal("@_nothing", DataStr.getLocalString("nothing"));

            // A language the file lacks reads English.
            PlayerPrefs.SetString(SystemLanguage.APP_LANG, "fr");
            Assert.Equal("OK", DataStr.getLocalString("ok"));
        }
        finally
        {
            // Removes the saved choice so later tests start from the default language.
            PlayerPrefs.DeleteKey(SystemLanguage.APP_LANG);
        }
    }
}
