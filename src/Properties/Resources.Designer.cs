namespace AppShareDownloadListItem.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx: the form's pictures.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AppShareDownloadListItem.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap cargandoapp
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cargandoapp"); }
        }

        internal static System.Drawing.Bitmap cargandoapp1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cargandoapp1"); }
        }

        internal static System.Drawing.Bitmap logo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("logo"); }
        }
    }
}
