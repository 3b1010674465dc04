/*
 * Keeps one profile's settings in an XML document. Its user element holds the id and name
 * attributes plus one value child per key, and the document is saved to the profile's settings
 * file. Each saved object is XML-serialised into its own file in the profile's directory.
 * createProfile makes the directory and document, sets id and name, and writes it at once;
 * loadProfile reads an existing file. SetValue and DeleteValue change only the document in memory
 * until SaveOneFile writes it, while rename and SaveData write immediately.
 */
using System.Globalization;
using System.IO;
using System.Xml;

namespace SaveSystem.IO
{
    /// <summary>
    /// A profile kept in profile_id/MainSettings.xml, with each saved object in its own key.bin file.
    /// </summary>
    public class IOProfile:Profile
    {
        private const string valueNodeKey="value";
        private const string valueKeyKey="key";
        private XmlDocument doc;
        /// <summary>
        /// Cached user element; every value lookup, insert and removal goes through it.
        /// </summary>
        private XmlElement user;

        /// <summary>
        /// The document must already have a user element, because the name is read back from it.
        /// </summary>
        private IOProfile(int id, XmlDocument doc)
        {
            this.id=id;
            this.doc=doc;
            user=(XmlElement)XmlWindowsHelper.getNode(doc, ConstHelper.userNodeKey);
            name=user.GetAttribute(ConstHelper.profileNameKey);
        }

        public static IOProfile createProfile(int id, string name)
        {
            FileWindowsHelper.createProfilePath(id);
            XmlDocument doc=XmlWindowsHelper.createProfileXml();
            XmlElement user=(XmlElement)XmlWindowsHelper.getNode(doc, ConstHelper.userNodeKey);
            user.SetAttribute(ConstHelper.profileIdKey, id.ToString());
            user.SetAttribute(ConstHelper.profileNameKey, name);
            IOProfile profile=new IOProfile(id, doc);
            profile.SaveOneFile();
            return profile;
        }

        public static IOProfile loadProfile(int id)
        {
            return new IOProfile(id, XmlWindowsHelper.LoadSettings(FileWindowsHelper.getProfileSettingsPath(id)));
        }

        public override void rename(string newName)
        {
            name=newName;
            user.SetAttribute(ConstHelper.profileNameKey, newName);
            SaveOneFile();
        }

        /// <summary>
        /// Linear scan: the first child whose key attribute equals key wins.
        /// </summary>
        private XmlElement findValue(string key)
        {
            foreach(XmlElement node in user.ChildNodes)
                if(node.GetAttribute(valueKeyKey)==key)return node;
            return null;
        }

        public override string GetValue(string key, string defValue)
        {
            XmlElement node=findValue(key);
            return node==null?defValue:node.InnerText;
        }

        public override int GetValue(string key, int defValue)
        {
            int value;
            // A missing key gives null, which TryParse rejects, so defValue comes back. For
            // example "12" gives 12, and "abc" gives defValue.
            return int.TryParse(GetValue(key, null), out value)?value:defValue;
        }

        public override float GetValue(string key, float defValue)
        {
            float value;
            // Parsed with invariant culture, matching SetValue(float), so "1.5" round-trips on any
            // machine's locale.
            return float.TryParse(GetValue(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value)?value:defValue;
        }

        public override void SetValue(string key, string data)
        {
            // Reusing an existing element keeps one element per key; otherwise a new one is
            // appended.
            XmlElement node=findValue(key);
            if(node==null){
                node=doc.CreateElement(valueNodeKey);
                node.SetAttribute(valueKeyKey, key);
                user.AppendChild(node);
            }
            node.InnerText=data;
        }

        public override void SetValue(string key, int data)
        {
            SetValue(key, data.ToString());
        }

        public override void SetValue(string key, float data)
        {
            // Invariant culture writes a point as the decimal separator, which GetValue(float)
            // expects.
            SetValue(key, data.ToString(CultureInfo.InvariantCulture));
        }

        public override bool HasValue(string key)
        {
            return findValue(key)!=null;
        }

        public override void DeleteValue(string key)
        {
            XmlElement node=findValue(key);
            // A missing key does nothing.
            if(node!=null)user.RemoveChild(node);
        }

        public override void SaveData<T>(ISaveable<T> saveable)
        {
            string path=FileWindowsHelper.getFilePath(FileWindowsHelper.getProfileDirPath(ID), saveable.GetSaveKey());
            // Overwrites the file for that key straight away, independent of SaveOneFile.
            File.WriteAllText(path, DataSerializer.Serialize(saveable.GetSaveable()));
        }

        public override T LoadData<T>(ISaveable<T> saveable)
        {
            return LoadData<T>(saveable.GetSaveKey());
        }

        public override T LoadData<T>(string key)
        {
            string dir=FileWindowsHelper.getProfileDirPath(ID);
            // No file for the key gives default(T), null for classes, instead of an error.
            if(!FileWindowsHelper.hasFile(dir, key))return default(T);
            return DataSerializer.Deserialize<T>(File.ReadAllText(FileWindowsHelper.getFilePath(dir, key)));
        }

        public override void SaveOneFile()
        {
            // Writes the whole document, including any unsaved SetValue or DeleteValue changes.
            doc.Save(FileWindowsHelper.getProfileSettingsPath(ID));
        }
    }
}
