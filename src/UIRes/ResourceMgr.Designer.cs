namespace SplitMergeRulesUI.UIRes
{
	using System;

	/// <summary>
	///   A strongly-typed resource class, for loading cultured resources.
	/// </summary>
	internal class ResourceMgr
	{
        /// <summary>
        ///   The underlying resource manager.
        /// </summary>
        protected System.Resources.ResourceManager _pResourceManager;

        /// <summary>
        ///   The culture used to look up resources, or null for the current UI culture.
        /// </summary>
        protected System.Globalization.CultureInfo _pCultureInfo;

		/// <summary>
		///   Constructs a new instance.
		/// </summary>
		protected ResourceMgr()
		{
            _pCultureInfo = null;
            _pResourceManager = new System.Resources.ResourceManager("SplitMergeRulesUI.MgSplitMergeRulesUIRes", this.GetType().Assembly);
            System.GC.KeepAlive(this);
        }

		/// <summary>
		///   Gets the singleton resource instance.
		/// </summary>
		public static ResourceMgr Instance
		{
			get
			{
				if (null == _instance)
				{
					_instance =
						new ResourceMgr();
				}
				return _instance;
			}
		}

		/// <summary>
		///   Gets the underlying resource object with the given name.
		/// </summary>
		/// <param name="name">Resource name</param>
		/// <returns>
		///   The object with the given name from the default
		///   resource set. Or if the resource set does not contain
		///   such object, <code>null</code>.
		/// </returns>
		/// <remarks>
		///   Usually used by the code behind to locate resources that are
		///   not controls and hence to not show up in the designer.
		/// </remarks>
		public object GetObject(string name)
		{
			object retVal;


			if (_pCultureInfo != null)
            {
				retVal = ResourceManager.GetObject(name, _pCultureInfo);
            }
            else
            {
                retVal = ResourceManager.GetObject(name);
            }
            System.GC.KeepAlive(this);
            return retVal;
		}

		/// <summary>
		///   Gets the given stream resource by the name of the resource.
		/// </summary>
		/// <param name="name">Resource name</param>
		/// <returns>
		///   The resource stream with the given name from the default
		///   resource set. Or if the resource set does not contain
		///   such resource, <code>null</code>.
		/// </returns>
		/// <remarks>
		///   Usually used by the code behind to locate resources that are
		///   not controls and hence to not show up in the designer.
		/// </remarks>
		public System.IO.UnmanagedMemoryStream GetStream(string name)
		{
			System.IO.UnmanagedMemoryStream retVal;

			if (_pCultureInfo != null)
			{
				retVal = ResourceManager.GetStream(name, _pCultureInfo);
			}
			else
			{
				retVal = ResourceManager.GetStream(name);
			}
            System.GC.KeepAlive(this);
            return retVal;
		}

		/// <summary>
		///   Gets the underlying string resource from the giving name.
		/// </summary>
		/// <param name="name">Resource name</param>
		/// <returns>
		///   The string resource object with the given name from the
		///   default resource set. Or if the resource set does not
		///   contain such object, an empty string.
		/// </returns>
		/// <remarks>
		///   Usually used by the code behind to locate resources that are
		///   not controls and hence to not show up in the designer.
		/// </remarks>
		public string GetString(string name)
		{
			string retVal;

			if (_pCultureInfo != null)
			{
				retVal = ResourceManager.GetString(name, _pCultureInfo);
			}
			else
			{
				retVal = ResourceManager.GetString(name);
			}
			if (null == retVal)
			{
				retVal = string.Empty;
            }

            System.GC.KeepAlive(this);
            return retVal;
		}

		/// <summary>
		///   Gets the associated resource manager.
		/// </summary>
		public System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (null == _pResourceManager)
				{
					_pResourceManager =
						new System.Resources.ResourceManager("SplitMergeRulesUI.MgSplitMergeRulesUIRes", GetType().Assembly);

				}
                System.GC.KeepAlive(this);
                return _pResourceManager;
			}
		}

		/// <summary>
		///   Gets/Sets the culture for which the resources are loaded.
		/// </summary>
		public System.Globalization.CultureInfo CultureInfo
		{
			get
			{
				return (_pCultureInfo);
			}
			set
			{
				_pCultureInfo = value;
			}
		}
        protected static ResourceMgr _instance = null;
    }
}
