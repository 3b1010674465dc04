/*
 * Checks that SaveManager keeps profiles, key values, ISaveable objects and records across
 * restarts, where each Host.Build reads the state back from the test's folder. Records is a
 * minimal ISaveable that hands SaveManager a SaveRecordData under a fixed key, and SomeRecords
 * fills it with two entries. The last test switches the storage backend to PlayerPrefs through
 * reflection, repeats the same jobs, and restores the file backend in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ravenhill.Data;
using SaveSystem;
using UnityEngine;
using Xunit;

public class SaveSystemTests : SceneTest
{
    /// <summary>
    /// GetSaveKey is the key that Save and Load use, so Load&lt;SaveRecordData&gt; with the same
    /// string reads what Save stored.
    /// </summary>
    class Records : ISaveable<SaveRecordData>
    {
        public SaveRecordData data = new SaveRecordData();
        public SaveRecordData GetSaveable() { return data; }
        public string GetSaveKey() { return "PLAYER_RECORDS_KEY"; }
    }

    /// <summary>
    /// Two results for the same name: 60 in location 3 and 50 in location 4; 60 is the value
    /// expected first after loading.
    /// </summary>
    static Records SomeRecords()
    {
        Records records = new Records();
        records.data.listRecords.Add(new RecordData { locationId = 3, userName = "Анна", count = 60 });
        records.data.listRecords.Add(new RecordData { locationId = 4, userName = "Анна", count = 50 });
        return records;
    }

    [Fact]
    public void FirstStartMakesProfileZeroAndLaterStartsReadIt()
    {
        // The fresh folder makes this a first start, which creates profile 0 and writes
        // settings.xml.
        Assert.True(SaveManager.FirstStart);
        Assert.Equal(new[] { 0 }, SaveManager.ProfileList.Keys);
        Assert.Equal(0, SaveManager.CurrentProfile.ID);
        Assert.True(File.Exists(folder + "settings.xml"));
        Host.Build();
        Assert.False(SaveManager.FirstStart);
        Assert.Equal(new[] { 0 }, SaveManager.ProfileList.Keys);
    }

    [Fact]
    public void ProfilesValuesAndObjectsLastAcrossRestart()
    {
        int id = SaveManager.newProfile("Анна");
        SaveManager.renameProfile(id, "Аня");
        SaveManager.loadProfile(id);
        SaveManager.SetString("s", "text");
        SaveManager.SetInt("i", 7);
        SaveManager.SetFloat("f", 1.5f);
        SaveManager.SetInt("gone", 1);
        SaveManager.DeleteKey("gone");
        // SaveAll writes the key values set above; the records are stored separately through Save.
        SaveManager.SaveAll();
        SaveManager.Save(SomeRecords());

        Host.Build();
        Assert.Equal(id, SaveManager.CurrentProfile.ID);
        Assert.Equal("Аня", SaveManager.CurrentProfile.Name);
        Assert.Equal("text", SaveManager.GetString("s"));
        Assert.Equal(7, SaveManager.GetInt("i"));
        Assert.Equal(1.5f, SaveManager.GetFloat("f"));
        Assert.False(SaveManager.HasKey("gone"));
        Assert.Equal(60, SaveManager.Load<SaveRecordData>("PLAYER_RECORDS_KEY").listRecords[0].count);
    }

    [Fact]
    public void KeysNeverSavedGiveTheDefaults()
    {
        // A key never saved loads as null; a key holding a string is not converted, so GetInt
        // returns the given default 5.
        Assert.Null(SaveManager.Load(new Records()));
        Assert.Equal(5, SaveManager.GetInt("none", 5));
        Assert.Equal("x", SaveManager.GetString("none", "x"));
        SaveManager.SetString("word", "abc");
        Assert.Equal(5, SaveManager.GetInt("word", 5));
    }

    [Fact]
    public void DeletedCurrentProfileStaysFlaggedUntilAnotherIsLoaded()
    {
        int id = SaveManager.newProfile("Борис");
        // Deleting the current profile only flags it; its folder is still there after a 1.5 second
        // wait and goes only after another profile is loaded and the wait is repeated.
        SaveManager.deleteProfile(0);
        Assert.True(SaveManager.CurrentProfile.Deleted);
        Assert.Equal(0, SaveManager.CurrentProfile.ID);
        Host.Run("wait 1.5");
        Assert.True(Directory.Exists(folder + "profile_0"));

        SaveManager.loadProfile(id);
        Host.Run("wait 1.5");
        Assert.False(Directory.Exists(folder + "profile_0"));
        Host.Build();
        Assert.Equal(new[] { id }, SaveManager.ProfileList.Keys);
        Assert.Equal(id, SaveManager.CurrentProfile.ID);
    }

    [Fact]
    public void IdsAreNotReusedAfterADeletion()
    {
        // In a fresh scene the new id is 1, and after deleting it the next profile gets 2, so the
        // saved keys are 0 and 2; they are sorted because key order is not checked.
        int id = SaveManager.newProfile("a");
        SaveManager.deleteProfile(id);
        Assert.Equal(id + 1, SaveManager.newProfile("b"));
        Host.Build();
        Assert.Equal(new[] { 0, id + 1 }, SaveManager.ProfileList.Keys.OrderBy(k => k));
    }

    [Fact]
    public void SavedRecordsThatBeatTheTopTakeItAfterRestart()
    {
        // After the restart the top list has a single entry for user 0, the current profile, and
        // it holds the best count 60, while the per-user list keeps both records.
        SaveManager.Save(SomeRecords());
        Host.Build();
        List<TopData> all = SaveManager.RecordsServer.getAllRecords();
        Assert.Equal(60, all[0].GetUserCount());
        Assert.Equal(0, all[0].userId);
        Assert.Single(all, t => t.userId == 0);
        Assert.Equal(2, SaveManager.RecordsServer.getUserRecords(0).Count);
    }

    [Fact]
    public void PlayerPrefsBackendKeepsTheSameJobsAcrossRestart()
    {
        // currentSaveSystem is a private static field, set through reflection; the finally block
        // restores File so later tests, which run one at a time, keep the file backend.
        FieldInfo backend = typeof(CrSettings).GetField("currentSaveSystem", BindingFlags.Static | BindingFlags.NonPublic);
        backend.SetValue(null, CrSettings.TypeSave.PlayPrefs);
        try
        {
            // Clears earlier PlayerPrefs data so the rebuild counts as a first start.
            PlayerPrefs.DeleteAll();
            Host.Build();
            Assert.True(SaveManager.FirstStart);
            int id = SaveManager.newProfile("Анна");
            SaveManager.renameProfile(id, "Аня");
            SaveManager.loadProfile(id);
            SaveManager.deleteProfile(0);
            SaveManager.SetInt("i", 7);
            SaveManager.SaveAll();
            SaveManager.Save(SomeRecords());

            Host.Build();
            Assert.False(SaveManager.FirstStart);
            Assert.Equal(new[] { id }, SaveManager.ProfileList.Keys);
            Assert.Equal("Аня", SaveManager.CurrentProfile.Name);
            Assert.Equal(7, SaveManager.GetInt("i"));
            Assert.Equal(60, SaveManager.Load(new Records()).listRecords[0].count);
            Assert.Null(SaveManager.Load<SaveRecordData>("NONE"));
        }
        finally
        {
            backend.SetValue(null, CrSettings.TypeSave.File);
        }
    }
}
