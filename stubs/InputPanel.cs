// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft keyboard. There is no soft
// keyboard here: the panel only keeps the Enabled flag that CatalogForm sets.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
