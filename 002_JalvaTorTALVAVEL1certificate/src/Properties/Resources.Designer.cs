// Hand-written in place of the Visual Studio generated resources class: only the bitmap the forms use
// (FrmCertificates.designer: mi_listToExcel.Image). The bitmap in Resources.resx is a blank placeholder.
namespace JalvaTor.TALVAVEL1_certificate.Properties
{
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The build names the embedded Resources.resx after its folder (src/Properties) under the root
        /// namespace.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("JalvaTor.TALVAVEL1_certificate.src.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap excel_32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("excel_32"); }
        }
    }
}
