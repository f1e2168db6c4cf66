/*
 * Binds a Button's click to a method named by string on a given MonoBehaviour, and resolves that
 * method by reflection when the button is clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Horizon
{
    //设置Button 点击事件
    public static class ButtonPlus
    {
        /// <summary>
        /// 为Button添加OnClick()方法
        /// </summary>
        /// <param name="btn">Button按钮组件</param>
        /// <param name="methodName">执行的目标方法名</param>
        /// <param name="methodScript">目标方法所在的脚本</param>
        /// <param name="objs">方法的参数</param>
        public static void AddClickMethod(this Button btn, MonoBehaviour methodScript, string methodName, params object[] objs)
        {
            // Bad arguments only log an error and leave the button's listeners untouched.
            if (methodScript == null || string.IsNullOrEmpty(methodName))
            {
                Debug.LogError("MonoBehaviour & methodName is not exist, can't use this method ! ");
                return;
            }
            if (btn == null)
            {
                Debug.LogError("Button component is not exist, can't use this method ! ");
                return;
            }
            //移除之前所有事件的监听
            btn.onClick.RemoveAllListeners();
            //添加绑定
            btn.onClick.AddListener(() =>
            {
                // The lookup runs on every click, so a missing method is only reported at click
                // time. It matches public and non-public instance methods, and an overloaded name
                // makes GetMethod throw AmbiguousMatchException.
                System.Type cls = methodScript.GetType();
                System.Reflection.MethodInfo method = cls.GetMethod(methodName,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                //通过反射调用脚本中的指定方法
                if (method != null)
                {
                    // objs must match the target's parameter count and types, or Invoke throws; a
                    // method without parameters needs no objs.
                    method.Invoke(methodScript, objs);
                }
                else
                {
                    Debug.LogError("Could not find method '" + methodName + "' on " + methodScript.GetType(), methodScript);
                }
            });
        }
    }
}
