namespace BELNEZA.Rendering.Properties
{
    /// <summary>
    /// A strongly-typed resource class for the pictures of the SO_ symbols, kept in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager m_resourceMan;
        private static global::System.Globalization.CultureInfo m_resourceCulture;

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(m_resourceMan, null))
                {
                    m_resourceMan = new global::System.Resources.ResourceManager("BELNEZA.Rendering.Properties.Resources", typeof(Resources).Assembly);
                }
                return m_resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return m_resourceCulture; }
            set { m_resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap 干层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("干层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 油层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("油层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 水层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("水层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 气层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("气层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 含油水层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("含油水层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 油水同层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("油水同层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 含气水层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("含气水层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 气水同层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("气水同层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 油气同层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("油气同层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 差气层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("差气层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 差油层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("差油层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 水干层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("水干层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 油干层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("油干层", m_resourceCulture); }
        }

        internal static System.Drawing.Bitmap 致密层
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("致密层", m_resourceCulture); }
        }
    }
}
