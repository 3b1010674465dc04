/*
 * Windows file-layout helpers for the file save backend. ConstHelper holds the save locations and
 * the XML element and attribute names. FileWindowsHelper builds paths by concatenating onto
 * winLocation, so winLocation needs a trailing backslash; it starts as an empty string.
 * XmlWindowsHelper reads and edits the settings XML: a root element holding a profiles node whose
 * attributes give the current and highest id, with one user child per profile.
 */
using System;
using System.Xml;
using System.IO;
namespace SaveSystem{
    public class ConstHelper
    {
                /// <summary>
                /// Built once when the type initializes. If USERPROFILE is unset,
                /// GetEnvironmentVariable returns null, and the concatenation treats it as empty.
                /// </summary>
                public static string winXPLocation=Environment.GetEnvironmentVariable("USERPROFILE")+"\\Application Data\\"+
                    CrSettings.Company+"\\"+CrSettings.AppName+"\\";
                public static string winVistaLocation=Environment.GetEnvironmentVariable("USERPROFILE")+
                        "\\AppData\\Roaming\\" + CrSettings.Company +"\\"+ CrSettings.AppName +"\\";
                public static string winLocation=string.Empty;

                public const string rootKey="root";
                /// <summary>
                /// Base name of each profile's XML file, as in profile_2\MainSettings.xml.
                /// </summary>
                public const string fileProfileKey="MainSettings";
                public const string fileSettingsKey="settings.xml";
                public const string userNodeKey="userSettings";
                public const string currentProfileKey="current";
                public const string defaultProfileKey="default";
                public const string maxIDKey="MaxID";
                public const string profileNodeKey="user";
                public const string profileIdKey="id";
                public const string profileNameKey="name";

                
    }

    public class FileWindowsHelper
    {
        /// <summary>
        /// Deletes the whole save directory recursively and recreates it empty, erasing all
        /// settings and profiles.
        /// </summary>
        static public void clearDirectory()
        {
            if(Directory.Exists(ConstHelper.winLocation))
                Directory.Delete(ConstHelper.winLocation, true);
            Directory.CreateDirectory(ConstHelper.winLocation);
        }
        
        static public void deleteDirectory(int id)
        {
            // Directory.Delete throws DirectoryNotFoundException when the folder is missing.
            Directory.Delete(ConstHelper.winLocation+"profile_"+id+"\\", true);
        }

        static public string getProfileDirPath(int id)
        {
            // Creates the folder if needed. The returned path has no trailing separator, so
            // hasFile and getFilePath add one; id 3 gives winLocation + "profile_3".
            string path=ConstHelper.winLocation+"profile_"+id;
            if(!Directory.Exists(path)){
                Directory.CreateDirectory(path);
            }
            return path;
        }

        static public string getSettingsPath()
        {
            return ConstHelper.winLocation+ConstHelper.fileSettingsKey;
        }

        static public bool hasFile(string profilePath, string file)
        {
            // Each saved key is a "<key>.bin" file inside the profile directory.
            return File.Exists(profilePath+"\\"+file+".bin");
        }

        static public string getFilePath(string profilePath, string file)
        {
            return profilePath+"\\"+file+".bin";
        }

        static public bool checkData()
        {
            return File.Exists(ConstHelper.winLocation+ConstHelper.fileSettingsKey);
        }

        static public void createProfilePath(int id)
        {
            Directory.CreateDirectory(ConstHelper.winLocation+"profile_"+id+"\\");
        }

        static public string getProfileSettingsPath(int id)
        {
            return ConstHelper.winLocation+"profile_"+id+"\\"+ConstHelper.fileProfileKey+".xml";
        }
    }

    public static class XmlWindowsHelper
    {
        public static XmlDocument LoadSettings(string path)
        {
            XmlDocument doc=new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            doc.XmlResolver=null;
            doc.Load(path);
            return doc;
        }

        /// <summary>
        /// Looks only at the direct children of a root element. Returns null and logs when none
        /// matches, so callers must check the result.
        /// </summary>
        public static XmlNode getNode(XmlDocument doc, string name)
        {
            foreach(XmlNode node in doc.ChildNodes)
                if(node.Name == ConstHelper.rootKey)
                {
                    foreach(XmlNode child in node.ChildNodes)
                    {
                        if(child.Name==name)return child;
                    }
                }
            UnityEngine.Debug.Log("no key "+name);
            return null;
        }

        /// <summary>
        /// Default document: root holds the profiles node (current 0, MaxID 0, one user with id 0)
        /// and then the settings node with screen 0.
        /// </summary>
        public static XmlDocument createSettings(string settingsNodeName, string profilesNodeName)
        {
            XmlDocument doc=new XmlDocument();
            XmlElement root=doc.CreateElement(ConstHelper.rootKey);
                XmlElement settings=doc.CreateElement(settingsNodeName);
                settings.SetAttribute("screen", "0");
                XmlElement profiles=doc.CreateElement(profilesNodeName);
                profiles.SetAttribute(ConstHelper.currentProfileKey, "0");
                profiles.SetAttribute(ConstHelper.maxIDKey, "0");
                    XmlElement user=doc.CreateElement(ConstHelper.profileNodeKey);
                    user.SetAttribute(ConstHelper.profileIdKey, "0");
                    profiles.AppendChild(user);
                    
                root.AppendChild(profiles);
                root.AppendChild(settings);
            doc.AppendChild(root);
            return doc;
        }

        public static XmlDocument createProfileXml()
        {
            XmlDocument profile=new XmlDocument();
            XmlElement root=profile.CreateElement(ConstHelper.rootKey);
            XmlElement userSettings=profile.CreateElement(ConstHelper.userNodeKey);
            root.AppendChild(userSettings);
            profile.AppendChild(root);
            return profile;
        }

        /// <summary>
        /// Reads MaxID, adds one, writes it back and appends a user element: MaxID 0 gives id 1 and
        /// MaxID becomes 1. MaxID only grows, so deleted ids are not handed out again, and a
        /// missing attribute throws.
        /// </summary>
        public static int addProfile(XmlNode profiles)
        {
            int id=int.Parse(profiles.Attributes[ConstHelper.maxIDKey].Value)+1;
            (profiles as XmlElement).SetAttribute(ConstHelper.maxIDKey, id.ToString());
            XmlDocument doc=profiles.OwnerDocument;
            XmlElement user=doc.CreateElement(ConstHelper.profileNodeKey);
            user.SetAttribute(ConstHelper.profileIdKey, id.ToString());
            profiles.AppendChild(user);
            return id;
        }

        /// <summary>
        /// Checks every child; if several match, the last one is removed. Each child needs a
        /// numeric id attribute or parsing throws. With no match, nothing changes.
        /// </summary>
        public static void deleteProfile(XmlNode profiles, int id)
        {
            XmlNode deleteNode=null;
            foreach(XmlNode node in profiles.ChildNodes)
            {
                if(int.Parse(node.Attributes[ConstHelper.profileIdKey].Value)==id)
                    deleteNode = node;
            }
            if(deleteNode!=null)
                profiles.RemoveChild(deleteNode);
        }

        public static void setCurrent(XmlNode profile, int ID)
        {
            (profile as XmlElement).SetAttribute(ConstHelper.currentProfileKey, ID.ToString());
        }

        /// <summary>
        /// Only user elements count, in document order.
        /// </summary>
        public static System.Collections.Generic.List<int> getProfileList(XmlNode profiles)
        {
            System.Collections.Generic.List<int> list=new System.Collections.Generic.List<int>();
            foreach(XmlNode profile in profiles)
            {
                if(profile.Name==ConstHelper.profileNodeKey)
                {
                    int id=int.Parse(profile.Attributes[ConstHelper.profileIdKey].Value);
                    list.Add(id);
                }
            }
            return list;
        }
    }
    
}
