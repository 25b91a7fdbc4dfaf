using UnityEngine;
using System.IO;
using System;
public class XQGameFileController
{
    private static XQGameFileController _instance;
    private string defaultPath = "GameRecommend";
    public XQGameFileController()
    {
        defaultPath += "_CN";

        // The result is persistentDataPath + "//GameRecommend_CN".
        defaultPath = Application.persistentDataPath + "//" + defaultPath;

        createPath();
    }


    public static XQGameFileController instance
    {
        get {
            if (_instance == null)
            {
                _instance = new XQGameFileController();
            }
            return _instance;
        }
    }

    public void createPath()
    {
        String sPath = defaultPath;
        if (!Directory.Exists(sPath))
        {
            Debug.Log("Don't have sPath");
            Directory.CreateDirectory(sPath);
        }
    }
    public void deletePath()
    {
        String sPath = defaultPath;
        if (Directory.Exists(sPath))
        {
            Directory.Delete(sPath, true);
        }
    }
    public void createFile(string imagename, byte[] bytes,bool image = true)
    {
        // Recreates the folder in case deletePath removed it earlier.
        createPath();
        string newPath = defaultPath+"//" + imagename;
        if (image)
        {
            newPath += ".bytes";
        }
        // A name such as "../x" that resolves outside the folder is logged, and nothing is
        // written.
        if (!isInsideDefaultPath(newPath))
        {
            Debug.LogError("File name outside of " + defaultPath + ": " + imagename);
            return;
        }
        File.WriteAllBytes(newPath, bytes);
    }

    private bool isInsideDefaultPath(string path)
    {
        // The trailing separator stops a sibling folder such as GameRecommend_CN2 from passing the
        // prefix test. The comparison is ordinal, so case must match exactly.
        string basePath = Path.GetFullPath(defaultPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
    }
    /// <summary>
    /// Tests existence by opening the file as text. A missing file, an outside name or any other
    /// exception gives false.
    /// </summary>
    public bool haveFile(string imagename, bool image = true)
    {
        StreamReader sr = null;
        string newPath = defaultPath + "//" + imagename;
        if (image)
        {
            newPath += ".bytes";
        }
        try
        {
            if (!isInsideDefaultPath(newPath))
            {
                return false;
            }
            sr = File.OpenText(newPath);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return false;
        }
        sr.Close();
        return true;
    }

    public WWW loadFile(string name, bool image = true)
    {
        String filePath = defaultPath + "//" + name;
        if (image)
        {
            filePath += ".bytes";
        }
        // Unlike createFile, an outside name throws ArgumentException instead of returning
        // quietly.
        if (!isInsideDefaultPath(filePath))
        {
            throw new ArgumentException("File name outside of " + defaultPath + ": " + name);
        }
        // The WWW loads asynchronously, so the caller must yield on it before reading the result.
        String newPath = "file://" + filePath;
        Debug.Log("----------"+newPath);
        WWW www = new WWW(newPath);
        return www;
    }
}
