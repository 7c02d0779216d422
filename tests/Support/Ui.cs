/*
 * Gives the tests one hidden STA thread with a message loop: StartThread creates a control there,
 * and Run queues each body onto it through that control and waits. When polls the open forms with
 * a WinForms timer on that thread, so it can answer a modal dialog while the code that opened it
 * is blocked. Call, Get and Set reach private members by walking base types with DeclaredOnly
 * lookups; passing a Type in place of an object reaches static members.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs test bodies on one UI thread, answers modal dialogs, and reaches private members.
/// </summary>
public static class Ui
{
    /// <summary>
    /// The static initializer runs on first use of Ui, so the thread and its control exist before
    /// any Run.
    /// </summary>
    private static readonly Control invoker = StartThread();

    private static Control StartThread()
    {
        Control control = null;
        ManualResetEvent ready = new ManualResetEvent(false);
        Thread thread = new Thread(delegate ()
        {
            control = new Control();
            control.CreateControl();
            // Reading Handle forces the window handle to be created, which BeginInvoke needs;
            // ready is set only after that.
            IntPtr handle = control.Handle;
            ready.Set();
            // Application.Run with no form keeps the loop going; as a background thread it does
            // not keep the process alive.
            Application.Run();
        });
        // WinForms controls and the common dialogs need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        ready.WaitOne();
        return control;
    }

    /// <summary>
    /// Runs the body on the UI thread; fails when it takes longer than the given seconds.
    /// </summary>
    public static void Run(Action body, int seconds = 90)
    {
        Exception error = null;
        ManualResetEvent done = new ManualResetEvent(false);
        // BeginInvoke queues the body without blocking, so the calling thread can wait with a
        // timeout.
        invoker.BeginInvoke((MethodInvoker)delegate
        {
            try { body(); }
            catch (Exception e) { error = e; }
            finally { done.Set(); }
        });
        // On timeout the body may still be running on the UI thread; only the waiting test thread
        // gives up.
        if (!done.WaitOne(seconds * 1000))
        {
            throw new TimeoutException("the UI thread did not finish in time");
        }
        if (error != null)
        {
            // Bodies that fail inside a reflection Call arrive wrapped, so the inner exception is
            // rethrown, with its original stack trace kept.
            ExceptionDispatchInfo.Capture(error is TargetInvocationException && error.InnerException != null ? error.InnerException : error).Throw();
        }
    }

    /// <summary>
    /// Pumps messages until the condition holds.
    /// </summary>
    public static void WaitFor(Func<bool> condition, int milliseconds = 15000)
    {
        // Meant for use inside a body on the UI thread, where DoEvents lets queued messages and
        // timers run while it waits.
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.ElapsedMilliseconds > milliseconds)
            {
                throw new TimeoutException("condition not met");
            }
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// When a visible form whose type is named typeName opens, hands it to answer (once).
    /// </summary>
    public static void When(string typeName, Action<Form> answer)
    {
        // A WinForms timer ticks on the thread that created it, and a modal dialog's loop on that
        // thread still pumps those ticks.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().Name == typeName && form.Visible)
                {
                    // The timer is stopped before answer runs, so a tick during the answer cannot
                    // hand over the same form twice; if no such form opens, it keeps polling.
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                    return;
                }
            }
        };
        timer.Start();
    }

    /// <summary>
    /// Answers the next message box with the given result and keeps its text.
    /// </summary>
    public static MessageAnswer AnswerMessage(DialogResult result)
    {
        // The result is returned at once; its fields are filled only when the box is answered, and
        // setting DialogResult closes the modal box.
        MessageAnswer answer = new MessageAnswer();
        When("MessageBoxForm", delegate (Form form)
        {
            answer.Text = Get<string>(form, "msgbox_text");
            answer.Shown = true;
            form.DialogResult = result;
        });
        return answer;
    }

    public class MessageAnswer
    {
        public bool Shown;
        public string Text;
    }

    public static object Call(object target, string method, params object[] args)
    {
        Type type = target as Type ?? target.GetType();
        MethodInfo info = null;
        // The search stops at the first type, going up from the runtime type, that declares a
        // method with that name.
        for (Type t = type; info == null && t != null; t = t.BaseType)
        {
            info = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
        }
        return info.Invoke(target is Type ? null : target, args);
    }

    /// <summary>
    /// Returns null when no type in the chain declares the field.
    /// </summary>
    private static FieldInfo FindField(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo info = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            if (info != null) return info;
        }
        return null;
    }

    public static T Get<T>(object target, string field)
    {
        return (T)FindField(target as Type ?? target.GetType(), field).GetValue(target is Type ? null : target);
    }

    public static void Set(object target, string field, object value)
    {
        FindField(target as Type ?? target.GetType(), field).SetValue(target is Type ? null : target, value);
    }

    /// <summary>
    /// Clicks a control through its Click handlers (OnClick).
    /// </summary>
    public static void Click(Control control)
    {
        // OnClick raises the Click event directly, with no mouse input or focus change.
        Call(control, "OnClick", EventArgs.Empty);
    }
}
