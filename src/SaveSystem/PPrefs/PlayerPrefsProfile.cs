/*
 * Stores one profile in PlayerPrefs under keys built from its id. For profile 3 and key "score",
 * the name sits at profile_3, the value at profile_3.value.score and a saved object at
 * profile_3.data.score. Creating, renaming and SaveData call PlayerPrefs.Save at once. SetValue
 * and DeleteValue only change PlayerPrefs in memory until SaveOneFile or another Save writes it.
 */
using UnityEngine;

namespace SaveSystem.PPrefs
{
    /// <summary>
    /// A profile kept in PlayerPrefs: its name under profile_id, its values and saved objects under
    /// keys that start with that.
    /// </summary>
    public class PlayerPrefsProfile:Profile
    {
        private PlayerPrefsProfile(int id)
        {
            this.id=id;
            // An id with no stored name gives the empty string, PlayerPrefs.GetString's default.
            name=PlayerPrefs.GetString(nameKey(id));
        }

        private static string nameKey(int id)
        {
            return "profile_"+id;
        }

        private string valueKey(string key)
        {
            // The ".value." and ".data." parts keep plain values and saved objects with the same
            // key from overwriting each other.
            return nameKey(id)+".value."+key;
        }

        private string dataKey(string key)
        {
            return nameKey(id)+".data."+key;
        }

        public static PlayerPrefsProfile createProfile(int id, string name)
        {
            PlayerPrefs.SetString(nameKey(id), name);
            PlayerPrefs.Save();
            return new PlayerPrefsProfile(id);
        }

        public static PlayerPrefsProfile loadProfile(int id)
        {
            return new PlayerPrefsProfile(id);
        }

        public override void rename(string newName)
        {
            name=newName;
            PlayerPrefs.SetString(nameKey(id), newName);
            PlayerPrefs.Save();
        }

        public override string GetValue(string key, string defValue)
        {
            return PlayerPrefs.GetString(valueKey(key), defValue);
        }

        public override int GetValue(string key, int defValue)
        {
            return PlayerPrefs.GetInt(valueKey(key), defValue);
        }

        public override float GetValue(string key, float defValue)
        {
            return PlayerPrefs.GetFloat(valueKey(key), defValue);
        }

        public override void SetValue(string key, string data)
        {
            PlayerPrefs.SetString(valueKey(key), data);
        }

        public override void SetValue(string key, int data)
        {
            PlayerPrefs.SetInt(valueKey(key), data);
        }

        public override void SetValue(string key, float data)
        {
            PlayerPrefs.SetFloat(valueKey(key), data);
        }

        public override bool HasValue(string key)
        {
            // Checks only plain values, not saved objects under the same key.
            return PlayerPrefs.HasKey(valueKey(key));
        }

        public override void DeleteValue(string key)
        {
            PlayerPrefs.DeleteKey(valueKey(key));
        }

        public override void SaveData<T>(ISaveable<T> saveable)
        {
            PlayerPrefs.SetString(dataKey(saveable.GetSaveKey()), DataSerializer.Serialize(saveable.GetSaveable()));
            PlayerPrefs.Save();
        }

        public override T LoadData<T>(ISaveable<T> saveable)
        {
            return LoadData<T>(saveable.GetSaveKey());
        }

        public override T LoadData<T>(string key)
        {
            // A missing key gives default(T) rather than deserialising an empty string.
            if(!PlayerPrefs.HasKey(dataKey(key)))return default(T);
            return DataSerializer.Deserialize<T>(PlayerPrefs.GetString(dataKey(key)));
        }

        public override void SaveOneFile()
        {
            PlayerPrefs.Save();
        }
    }
}
