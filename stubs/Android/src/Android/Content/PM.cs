// Stand-in for Mono.Android: Android.Content.PM (PackageManager, PackageInfo, ScreenOrientation).
using System;
using Android.App;

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1,
        Sensor = 4
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public int VersionCode;
        public string VersionName;
    }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        /// <summary>
        /// Only the app's own package is installed. Its version is the app assembly's version;
        /// the version code is major*10000 + minor*100 + build (1.2.3 gives 10203).
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var assembly = Application.AppAssembly;
            if (assembly == null || assembly.GetName().Name != packageName)
            {
                throw new NameNotFoundException(packageName);
            }

            var version = assembly.GetName().Version ?? new Version(0, 0, 0);
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = version.ToString(),
                VersionCode = version.Major * 10000 + version.Minor * 100 + Math.Max(0, version.Build)
            };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }
    }
}
