using System.IO;
using Fentera.Data;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the player's profile, read from its file under the persistent data path on waking and
/// written back by SaveAsync.
/// </summary>
public class ProfileManager : MonoBehaviour
{
    private static ProfileManager m_instance;
    public static ProfileManager Instance { get { return m_instance; } }

    private ProfileData m_profile = new ProfileData();

    public ProfileData Profile
    {
        get { return m_profile; }
    }

    private static string ProfilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "profile.json"); }
    }

    /// <summary>
    /// The profile is written at once, so the flag changes nothing.
    /// </summary>
    public void SaveAsync(bool a_immediate)
    {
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

    public void SaveAsync()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(ProfilePath, JsonConvert.SerializeObject(m_profile));
    }

    private void Awake()
    {
        m_instance = this;
        if (File.Exists(ProfilePath))
        {
            m_profile = JsonConvert.DeserializeObject<ProfileData>(File.ReadAllText(ProfilePath));
        }
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
