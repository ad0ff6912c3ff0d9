/*
 * Carries two reload settings that start as false and tab index 0 until a caller changes them.
 */
using DostawcaDrukowProject.FormsManager.Extensions;

namespace DostawcaDrukowProject.FormsManager.Reload
{
	public class PackageFormReloadInfo
	{
		private bool _SetAsActive = false;
		public bool SetAsActive
		{
			get { return _SetAsActive; }
			set { _SetAsActive = value; }
		}

		private int _tabPageIndex = 0;
		public int TabPageIndex
		{
			get { return _tabPageIndex; }
			set { _tabPageIndex = value; }
		}
	}
}
