using System;
using Xunit;

namespace eInvoiceViewer.Tests
{
    /// <summary>
    /// App.Main loads EPPlus and System.Json from the program's own resources before anything
    /// needs them; the resolve handler then hands them out by full name.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void BothLibrariesLoadFromTheProgramsResources()
        {
            EmbeddedAssembly.Load("eInvoiceViewer.Resources.DLLs.EPPlus.dll", "EPPlus.dll");
            EmbeddedAssembly.Load("eInvoiceViewer.Resources.DLLs.System.Json.dll", "System.Json.dll");

            // The full names that the runtime asks the resolve handler for.
            Assert.Equal("EPPlus", EmbeddedAssembly.Get("EPPlus, Version=4.5.3.3, Culture=neutral, PublicKeyToken=ea159fdaa78159a1").GetName().Name);
            Assert.Equal("System.Json", EmbeddedAssembly.Get("System.Json, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35").GetName().Name);
            Assert.Null(EmbeddedAssembly.Get("Missing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"));
        }

        [Fact]
        public void AResourceThatIsNotEmbeddedStopsTheStart()
        {
            Exception e = Assert.Throws<Exception>(() => EmbeddedAssembly.Load("eInvoiceViewer.Resources.DLLs.Missing.dll", "Missing.dll"));
            Assert.Equal("eInvoiceViewer.Resources.DLLs.Missing.dll is not found in Embedded Resources.", e.Message);
        }
    }
}
