/*
 * Each GUI pass, it lists the friendly names of the Action tasks at the top of each active stack
 * of every behavior tree, and draws them in a box near that tree's object on screen. Start caches
 * the main camera, and the manager singleton is fetched lazily; nothing is drawn until both exist.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Shows the name of the actively running Action on screen.
    /// </summary>
    [AddComponentMenu("Behavior Designer/Behavior Game GUI")]
    public class BehaviorGameGUI : MonoBehaviour
    {
        private BehaviorManager behaviorManager;
        private Camera mainCamera;

        public void OnGUI()
        {
            // Retried every GUI pass until the manager singleton is available.
            if (behaviorManager == null) {
                behaviorManager = BehaviorManager.instance;
            }

            if (behaviorManager != null && mainCamera != null) {
                for (int i = 0; i < behaviorManager.BehaviorTrees.Count; ++i) {
                    BehaviorManager.BehaviorTree behaviorTree = behaviorManager.BehaviorTrees[i];
                    var guiDebugText = string.Empty;
                    for (int j = 0; j < behaviorTree.activeStack.Count; ++j) {
                        Task task = behaviorTree.taskList[behaviorTree.activeStack[j].Peek()];
                        if (task is Action) {
                            // A newline follows each name except one from the last stack, so three
                            // Action stacks give "A\nB\nC".
                            guiDebugText += behaviorTree.taskList[behaviorTree.activeStack[j].Peek()].FriendlyName + (j >= behaviorTree.activeStack.Count - 1 ? string.Empty : "\n");
                        }
                    }
                
                    Transform taskTransform = behaviorTree.behavior.transform;
                    Vector3 screenPoint = Camera.main.WorldToScreenPoint(taskTransform.position);
                    // World-to-screen y counts up from the bottom and GUI y counts down from the
                    // top, so with a height of 1080, y 1000 becomes 80.
                    screenPoint.y = Screen.height - screenPoint.y;
                    Vector2 point = GUIUtility.ScreenToGUIPoint(screenPoint);
                    var content = new GUIContent(guiDebugText);
                    var size = GUI.skin.label.CalcSize(content);
                    size.x += 14;
                    size.y += 5;
                    // The box is centred horizontally on the point, with its top half its height
                    // below it. A 100×20 size at (500,300) gives a rect at (450,310).
                    GUI.Box(new Rect(point.x - size.x / 2, point.y + size.y / 2, size.x, size.y), content);
                }
            }
        }

        public void Start()
        {
            mainCamera = Camera.main;
        }
    }
}
