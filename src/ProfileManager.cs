using System;
using System.IO;
using Fentera.Data;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the save slots, each written to a file of its own under the persistent data path and read
/// back on waking, and the profile of the slot being played.
/// </summary>
public class ProfileManager : MonoBehaviour
{
    /// <summary>
    /// The version of the saved data; a profile saved by an older one has its run reset.
    /// </summary>
    public const int CurrentVersion = 1;

    private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

    private static ProfileManager m_instance;
    public static ProfileManager Instance { get { return m_instance; } }

    private readonly ProfileCollection m_profileCollection = new ProfileCollection();
    private ProfileData m_profile;
    private readonly SlotData m_noSlot = new SlotData { SlotIndex = -1 };

    public ProfileCollection ProfileCollection
    {
        get { return m_profileCollection; }
    }

    /// <summary>
    /// The profile being played, or null until a slot is chosen.
    /// </summary>
    public ProfileData Profile
    {
        get { return m_profile; }
    }

    /// <summary>
    /// The slot chosen, or -1 while none is.
    /// </summary>
    public int SaveSlot { get; set; }

    public SlotData SaveSlotData
    {
        get { return SaveSlot >= 0 ? m_profileCollection.Slots[SaveSlot] : m_noSlot; }
    }

    /// <summary>
    /// Plays the slot's profile, starting and saving a new one in an empty slot.
    /// </summary>
    public void SetPlayerProfile(int a_slot)
    {
        SaveSlot = a_slot;
        SlotData slot = SaveSlotData;
        m_profile = slot.ProfileData;
        if (m_profile == null)
        {
            m_profile = slot.ProfileData = new ProfileData { Version = CurrentVersion };
            SaveAsync();
        }
        InControl.InputManager.EnableVibration = m_profile.KeyData.GetInt("VIBRATION", 1) == 1;
        if (TwitchManager.Instance != null && TwitchManager.Instance.IsEnabled)
        {
            TwitchManager.Instance.Connect();
        }
    }

    public void UnloadProfile()
    {
        m_profile = null;
        SaveSlot = -1;
    }

    /// <summary>
    /// Brings a profile saved by an older version up to date, which drops its run in progress;
    /// whether it had to.
    /// </summary>
    public bool CheckForUpdate()
    {
        if (m_profile.Version >= CurrentVersion)
        {
            return false;
        }
        m_profile.Version = CurrentVersion;
        m_profile.SaveData = null;
        SaveAsync();
        return true;
    }

    /// <summary>
    /// Puts the player back where the saved run left them.
    /// </summary>
    public void LoadProgress(SaveData a_saveData)
    {
        Player player = Player.Instance;
        player.Gold.Set(a_saveData.Gold, null, null);
        player.Food.Set(a_saveData.Food, null, null);
        player.Fame.Set(a_saveData.Fame, null, null);
        player.Health.Set(a_saveData.Health, null, null);
    }

    /// <summary>
    /// The run is over: the profile keeps no run in progress.
    /// </summary>
    public void ClearProgress()
    {
        m_profile.SaveData = null;
        SaveAsync();
    }

    /// <summary>
    /// Tells the platform what the player is doing: the game state they are in.
    /// </summary>
    public void SetCurrentGamePresence()
    {
        GameState state = Game.Instance != null ? Game.Instance.ActiveGameState : null;
        Debug.Log("Game presence: " + (state != null ? state.name : "menus"));
    }

    /// <summary>
    /// Everything is written at once, so the flag changes nothing.
    /// </summary>
    public void SaveAsync(bool a_immediate)
    {
        SaveAsync();
    }

    /// <summary>
    /// Writes every slot, the one being played stamped with the time and its run's challenge, and
    /// removes the files of empty slots.
    /// </summary>
    public void SaveAsync()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        if (m_profile != null)
        {
            SlotData slot = SaveSlotData;
            slot.LastSavedTime = DateTime.UtcNow;
            slot.CurrentChallengeId = m_profile.SaveData != null ? m_profile.SaveData.ChallengeCardData.Id : null;
            slot.CurrentLanguageId = LanguageManager.Instance != null ? LanguageManager.Instance.CurrentLanguage : null;
        }
        foreach (SlotData slot in m_profileCollection.Slots)
        {
            if (slot.ProfileData != null)
            {
                File.WriteAllText(SlotPath(slot.SlotIndex), JsonConvert.SerializeObject(slot, s_settings));
            }
            else
            {
                File.Delete(SlotPath(slot.SlotIndex));
            }
        }
    }

    private static string SlotPath(int a_slot)
    {
        return Path.Combine(Application.persistentDataPath, "slot" + a_slot + ".json");
    }

    private void Awake()
    {
        m_instance = this;
        SaveSlot = -1;
        for (int i = 0; i < ProfileUtils.MaxSlots; ++i)
        {
            string path = SlotPath(i);
            m_profileCollection.Slots.Add(File.Exists(path) ? JsonConvert.DeserializeObject<SlotData>(File.ReadAllText(path), s_settings) : new SlotData { SlotIndex = i });
        }
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
