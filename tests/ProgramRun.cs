using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LORDETRA.Tests
{
    /// <summary>
    /// Runs the program from its Main in an application domain of its own, so that its entry assembly is the
    /// program's, as when it is started (under Mono, AppPath and the command line stay the test host's). Every tick
    /// of the message loop, modal ones included, calls Step on the UI thread with a count, until Step returns true;
    /// the run ends when the program ends.
    /// A failure inside the program's domain comes back as the test's failure.
    /// </summary>
    public abstract class ProgramRun : MarshalByRefObject
    {
        private int count;
        private string failure;
        private bool done;

        /// <summary>The command line the program was started with.</summary>
        protected string[] Args;
        private Timer timer;

        protected abstract bool Step(int count);

        public static string Folder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>Runs the program; returns what the run left as the domain's data "result".</summary>
        public static object Run<T>(params string[] args) where T : ProgramRun
        {
            var setup = new AppDomainSetup { ApplicationBase = Folder };
            AppDomain domain = AppDomain.CreateDomain(typeof(T).Name, null, setup);
            string failure;
            object result;
            try
            {
                var run = (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
                failure = run.Execute(args);
                result = domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            if (failure != null)
            {
                throw new Xunit.Sdk.XunitException(failure);
            }
            return result;
        }

        private string Execute(string[] args)
        {
            Args = args;
            StartTimer();
            try
            {
                AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Folder, "LORDETRA.exe"), args);
            }
            catch (Exception e)
            {
                Fail(e);
            }
            timer.Dispose();
            return failure;
        }

        private void StartTimer()
        {
            timer = new Timer { Interval = 100 };
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            // Mono fires a timer no more while its Tick runs, so a fresh one goes on ticking
            // inside a dialog that Step opens.
            ((Timer)sender).Dispose();
            if (done)
                return;
            StartTimer();
            try
            {
                if (count > 600)
                {
                    throw new TimeoutException("The program did not reach the test's end; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " '" + f.Text + "'")));
                }
                done = Step(count++);
            }
            catch (Exception ex)
            {
                done = true;
                Fail(ex);
                foreach (Form form in OpenForms().Reverse())
                {
                    form.Close();
                }
            }
        }

        /// <summary>Keeps the run's first failure, which the test then reports.</summary>
        protected void Fail(Exception e)
        {
            failure = failure ?? e.ToString();
        }

        /// <summary>The forms that are open, the one shown last at the end.</summary>
        protected static Form[] OpenForms()
        {
            return Application.OpenForms.Cast<Form>().ToArray();
        }

        protected static T Open<T>() where T : Form
        {
            return OpenForms().OfType<T>().LastOrDefault();
        }
    }
}
