/*
 * Starts the WPF application from its own STA entry point, which first unpacks two embedded
 * library assemblies and hooks assembly resolution to them, then creates and runs the App.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;


namespace eInvoiceViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        static void Main()
        {

            // Loading happens before the App is created, so the assemblies are stored before
            // anything needs resolving.
            EmbeddedAssembly.Load("eInvoiceViewer.Resources.DLLs.EPPlus.dll", "EPPlus.dll");
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            EmbeddedAssembly.Load("eInvoiceViewer.Resources.DLLs.System.Json.dll", "System.Json.dll");
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            App app = new App();
            app.InitializeComponent();
            app.Run();
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // args.Name must equal a stored FullName exactly, otherwise null is returned.
            return EmbeddedAssembly.Get(args.Name);
        }
    }
}
