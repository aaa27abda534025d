/*
 * A plain class, not a component, that holds up to five ProfileData objects made from a prefab
 * under a given parent and tracks which one is current. SaveProfiles writes the profile count,
 * each username and the index of the last active profile to PlayerPrefs. LoadProfiles reads them
 * back and rebuilds every ProfileData, calling its Load. Deleting a profile goes through
 * ProfileData.Delete.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfileManager
{
    public enum JobRequestApproval
    {
        Noway = 1,
        Approved = 0,
        StartYoung = 2
    }

    public int profileLoaded;
    public Transform ProfileDataPrefab;
    public List<ProfileData> profiles = new List<ProfileData>();

    private Transform parent;
    private ProfileData currentProfile;
    private int lastActiveProfile = -1;

    public ProfileManager(Transform p)
    {
        parent = p;
    }

    public ProfileData GetCurrentProfile()
    {
        return currentProfile;
    }

    /// <summary>
    /// Returns 0 if the name exists (exact string match), 1 if created and made current, and -1
    /// when five profiles already exist.
    /// </summary>
    public int CreateNew(string name)
    {
        foreach (ProfileData pdruid in profiles)
        {
            if (pdruid.userName == name)
            {
                return 0;
            }
        }

        if (profiles.Count < 5)
        {
            Transform trans = Object.Instantiate(ProfileDataPrefab) as Transform;
            Object.DontDestroyOnLoad(trans.gameObject);
            currentProfile = trans.GetComponent<ProfileData>();
            currentProfile.userName = name;

            trans.parent = parent;
            // The new profile's index is the count before Add.
            lastActiveProfile = profiles.Count;
            profiles.Add(currentProfile);
            return 1;
        }

        return -1;
    }

    /// <summary>
    /// An unknown name leaves the current profile and index unchanged.
    /// </summary>
    public void SetProfile(string name)
    {
        for (int i = 0; i < profiles.Count; i++)
        {
            if (profiles[i].userName == name)
            {
                currentProfile = profiles[i];
                lastActiveProfile = i;
                break;
            }
        }
    }
    /// <summary>
    /// Changes the current profile but not lastActiveProfile, so SaveProfiles still stores the
    /// earlier index.
    /// </summary>
    public void SetProfile(int i)
    {
        currentProfile = profiles[i];
    }

    public void LoadProfiles()
    {
        // Existing objects are destroyed first, so reloading does not duplicate profiles.
        foreach (ProfileData pd in profiles)
        {
            GameObject.Destroy(pd.gameObject);
        }
        profiles.Clear();
        currentProfile = null;

        // A missing key reads as 0, so the first profile becomes current when one exists.
        lastActiveProfile = PlayerPrefs.GetInt("lastActiveProfile");
        int playerCount = PlayerPrefs.GetInt("profileCount");

        if (playerCount > 0)
        {

            for (int i = 0; i < playerCount; i++)
            {
                string userName = PlayerPrefs.GetString("username" + i);

                Transform trans = Object.Instantiate(ProfileDataPrefab) as Transform;
                trans.parent = parent;

                ProfileData pd = trans.GetComponent<ProfileData>();
                pd.userName = userName;

                pd.Load();

                profiles.Add(pd);
            }

            // The stored index must be below playerCount or this indexing throws.
            if (lastActiveProfile > -1)
            {
                currentProfile = profiles[lastActiveProfile];
            }
        }
    }
    public void SaveProfiles()
    {
        PlayerPrefs.SetInt("lastActiveProfile", lastActiveProfile);
        PlayerPrefs.SetInt("profileCount", profiles.Count);

        if (profiles.Count > 0)
        {
            for (int i = 0; i < profiles.Count; i++)
            {
                PlayerPrefs.SetString("username" + i, profiles[i].userName);
            }
        }
    }

    public void DeleteProfile()
    {
        // Needs a current profile. It leaves the list before Delete destroys it, and SaveProfiles
        // then stores the smaller count.
        profiles.Remove(currentProfile);
        currentProfile.Delete();

        lastActiveProfile = -1;
        currentProfile = null;
        SaveProfiles();
    }

    public void DeleteAll()
    {
        foreach (ProfileData pd in profiles)
        {
            pd.Delete();
        }
        profiles.Clear();

        // Clears every PlayerPrefs key, not only profile keys.
        PlayerPrefs.DeleteAll();
        lastActiveProfile = -1;
        currentProfile = null;
    }
}
