/*
 * Stores three integer flags for teaching, music and sound as JSON in set.dat under the persistent
 * data path. Create only allocates an instance with every flag at 0. Callers then fill it with
 * Init, which writes the defaults to disk, or replace it with LoadFromData after CheckIsCreate
 * finds the file.
 */
using UnityEngine;
using System.IO;

public class SetData {

    public int isTeach;//是否开启了教学
    public int isMusic;
    public int isSound;


    public static SetData Create()
    {
        SetData data = new SetData();
        return data;
    }

    public void Init()
    {
        isTeach = 0;
        isMusic = 1;
        isSound = 1;
        this.SaveToFile();
    }

    public static bool CheckIsCreate()
    {
        string datePath = Application.persistentDataPath + "/set.dat";
        if (File.Exists(datePath))
            return true;
        else
            return false;
    }
    public void SaveToFile()
    {
        string jsonStr = JsonUtility.ToJson(this);
        string dataPath = Application.persistentDataPath + "/set.dat";
        File.WriteAllText(dataPath, jsonStr);
    }
    public static SetData LoadFromData()
    {
        string dataPath = Application.persistentDataPath + "/set.dat";
        // Throws if set.dat does not exist.
        string jsonStr = File.ReadAllText(dataPath);
        SetData data = JsonUtility.FromJson<SetData>(jsonStr);
        return data;
    }
    public static void ClearData()
    {
        string dataPath = Application.persistentDataPath + "/set.dat";
        File.Delete(dataPath);
    }
}
