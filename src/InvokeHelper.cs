/*
 * Lets code on any thread read or write a property, or call a public instance method, by name
 * through reflection, with the work done on the thread that owns a given control. Every public
 * method wraps its reflective step in a lambda and passes it to OnThread, which returns that
 * lambda's result.
 */
using System.Reflection;
using System.Windows.Forms;

namespace updater
{
    // Reads, sets and calls members of a control, or of an object it holds, on the control's own thread.
    public static class InvokeHelper
    {
        private delegate object Call();

        /// <summary>
        /// When the caller is on another thread, Control.Invoke runs the lambda on the control's
        /// thread and blocks until it returns; otherwise the lambda runs inline.
        /// </summary>
        private static object OnThread(Control control, Call call)
        {
            return control.InvokeRequired ? control.Invoke(call) : call();
        }

        public static object Get(Control control, string propertyName)
        {
            return Get(control, control, propertyName);
        }

        public static object Get(Control control, object target, string propertyName)
        {
            return OnThread(control, () => target.GetType().GetProperty(propertyName).GetValue(target, null));
        }

        public static void Set(Control control, string propertyName, object value)
        {
            Set(control, control, propertyName, value);
        }

        public static void Set(Control control, object target, string propertyName, object value)
        {
            OnThread(control, () => { target.GetType().GetProperty(propertyName).SetValue(target, value, null); return null; });
        }

        public static object Invoke(Control control, string methodName, object[] args)
        {
            // Only public instance methods are found, so a private or static method name yields
            // null from GetMethod and the call throws.
            return OnThread(control, () => control.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance).Invoke(control, args));
        }
    }
}
