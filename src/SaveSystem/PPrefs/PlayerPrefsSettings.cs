/*
 * Keeps the settings as one XML string in PlayerPrefs under dataManager's save key. When that key
 * is absent, it records profile 0, creates that profile with an empty name and saves. Otherwise it
 * replaces dataManager.data with the deserialised copy.
 */
using UnityEngine;

namespace SaveSystem.PPrefs
{
    /// <summary>
    /// Settings kept in PlayerPrefs as the serialised SettingsDataManager data.
    /// </summary>
    public class PlayerPrefsSettings:Settings
    {
        public PlayerPrefsSettings()
        {
            string key=dataManager.GetSaveKey();
            if(!PlayerPrefs.HasKey(key)){
                firstStart=true;
                dataManager.data.profiles.Add(0);
                PlayerPrefsProfile.createProfile(0, string.Empty);
                SaveSettings();
            } else {
                dataManager.data=DataSerializer.Deserialize<SettingsDataManager.SaveData>(PlayerPrefs.GetString(key));
            }
        }

        protected override void SaveSettings()
        {
            PlayerPrefs.SetString(dataManager.GetSaveKey(), DataSerializer.Serialize(dataManager.GetSaveable()));
            PlayerPrefs.Save();
        }
    }
}
