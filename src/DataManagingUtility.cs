using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Saves and loads a T in a binary file under Application.persistentDataPath; fileName starts with
/// a slash, e.g. "/stats.binary".
/// </summary>
public static class DataManagingUtility<T> where T : class
{
    public static void SaveDataWithBinarryFormatter(T data, string fileName)
    {
        using (var stream = File.Create(GetPath(fileName)))
        {
            new BinaryFormatter().Serialize(stream, data);
        }
    }

    /// <summary>
    /// Null when the file is missing or can't be read as a T.
    /// </summary>
    public static T LoadDataWithBinarryFormatter(string fileName)
    {
        try
        {
            using (var stream = File.OpenRead(GetPath(fileName)))
            {
                return new BinaryFormatter().Deserialize(stream) as T;
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogWarning("Can't load " + fileName + ": " + exception.Message);
            return null;
        }
    }

    public static bool DataExists(string fileName)
    {
        return File.Exists(GetPath(fileName));
    }

    public static void ClearData(string fileName)
    {
        File.Delete(GetPath(fileName));
    }

    public static U LoadDataFromResources<U>(string path) where U : Object
    {
        return Resources.Load<U>(path);
    }

    private static string GetPath(string fileName)
    {
        return Application.persistentDataPath + fileName;
    }
}
