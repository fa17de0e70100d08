namespace PowerDelete.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PowerDelete.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap s1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("s1"); }
        }

        internal static global::System.Drawing.Bitmap s2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("s2"); }
        }

        internal static global::System.Drawing.Bitmap s3
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("s3"); }
        }
    }
}
