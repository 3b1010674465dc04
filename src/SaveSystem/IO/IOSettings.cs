/*
 * Keeps the settings and the profile list in an XML document in the save folder. The constructor
 * first picks the Windows save location by OS version. If FileWindowsHelper.checkData fails, it
 * marks a first start, clears the save directory, builds a fresh settings document, creates
 * profile 0 with an empty name and saves. Otherwise it loads the existing file. Either way it
 * copies the current id, the highest id and the profile list from the profiles node into
 * dataManager.data. Each add, delete and set-current override updates that node before calling the
 * base Settings method.
 */
using System;
using System.Xml;

namespace SaveSystem.IO
{
    /// <summary>
    /// Settings kept in settings.xml in the save folder; the profiles node lists the profile ids.
    /// </summary>
    public class IOSettings:Settings
    {
        private const string settingsNodeKey="settings";
        private const string profilesNodeKey="profiles";
        private XmlDocument doc;
        private XmlNode profiles;

        public IOSettings()
        {
            OperatingSystem os=Environment.OSVersion;
            // NT versions below 6 take the XP location; every other system, non-Windows included,
            // takes the Vista one.
            bool beforeVista=os.Platform==PlatformID.Win32NT&&os.Version.Major<6;
            ConstHelper.winLocation=beforeVista?ConstHelper.winXPLocation:ConstHelper.winVistaLocation;
            if(!FileWindowsHelper.checkData()){
                firstStart=true;
                FileWindowsHelper.clearDirectory();
                doc=XmlWindowsHelper.createSettings(settingsNodeKey, profilesNodeKey);
                IOProfile.createProfile(0, string.Empty);
                SaveSettings();
            } else {
                doc=XmlWindowsHelper.LoadSettings(FileWindowsHelper.getSettingsPath());
            }
            profiles=XmlWindowsHelper.getNode(doc, profilesNodeKey);
            // Both attributes must be present and hold integers, or int.Parse throws. On a first
            // start they come from the document createSettings built.
            dataManager.data.currentID=int.Parse(profiles.Attributes[ConstHelper.currentProfileKey].Value);
            dataManager.data.maxID=int.Parse(profiles.Attributes[ConstHelper.maxIDKey].Value);
            dataManager.data.profiles=XmlWindowsHelper.getProfileList(profiles);
        }

        public override int addProfile()
        {
            XmlWindowsHelper.addProfile(profiles);
            return base.addProfile();
        }

        public override void deleteProfile(int ID)
        {
            XmlWindowsHelper.deleteProfile(profiles, ID);
            // Deleting a profile also removes its directory, including its saved-object files.
            FileWindowsHelper.deleteDirectory(ID);
            base.deleteProfile(ID);
        }

        public override void setCurrent(int ID)
        {
            XmlWindowsHelper.setCurrent(profiles, ID);
            base.setCurrent(ID);
        }

        protected override void SaveSettings()
        {
            doc.Save(FileWindowsHelper.getSettingsPath());
        }
    }
}
