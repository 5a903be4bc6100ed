/*
 * Brings locally stored asset files up to the version in downVersion, then hands control to the
 * XML and download managers. Start compares the version saved under PlayerPrefs key "V" with
 * downVersion and, if they differ, fetches a manifest from the server. Load parses the manifest
 * into one file table per version, and Compare merges the tables that lie between the two
 * versions. DownLoadFile then writes or deletes each file under persistentDataPath. nowSize,
 * maxSize and the downed flag are shared across these coroutines, and Close always ends the run by
 * destroying this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// 版本管理脚本
/// </summary>
public class VersionManager : MonoBehaviour
{
    /// <summary>
    /// Must keep the "1.N" form, because Compare parses N as the number of manifest lines to apply.
    /// </summary>
    public const string downVersion = "1.1";
    private string nowdownVersion = "1.0";

    public XmlManager xm;
    public DownloadManager dm;
    public GameObject xmlDown;
    public GameObject versionDown;

    /// <summary>
    /// 存储所有版本的修改信息
    /// </summary>
    public List<Dictionary<string, FileData>> VersionList;

    /// <summary>
    /// 文件类型
    /// </summary>
    public enum FType
    {
        Xml,
        Audio,
        Icon,
        Alive,
        Effect,
        Equip,
        Scene
    }

    /// <summary>
    /// 文件修改类型
    /// </summary>
    public enum CType
    {
        Add,
        Change,
        Delete,
        Normal
    }

    /// <summary>
    /// 文件具体信息
    /// </summary>
    public struct FileData
    {
        public FType type;
        public CType change;
        public int size;
        public int life;
    }

    /// <summary>
    /// 计算大小和比率的UI
    /// </summary>
    public UILabel SizeRatio, Ratio, FileName;
    private float nowSize = 0f;
    private float maxSize = 0f;
    private bool downed;

    /// <summary>
    /// Creates the folder layout that DownLoadFile and CheckDownloaded write into. The prefab
    /// subfolders are created only when the prefab folder itself is missing.
    /// </summary>
    private void Awake()
    {
        string path = Application.persistentDataPath + "/";
        if (!Directory.Exists(path + "audio"))
        {
            Directory.CreateDirectory(path + "audio");
        }
        if (!Directory.Exists(path + "icon"))
        {
            Directory.CreateDirectory(path + "icon");
        }
        if (!Directory.Exists(path + "prefab"))
        {
            Directory.CreateDirectory(path + "prefab/alive");
            Directory.CreateDirectory(path + "prefab/effect");
            Directory.CreateDirectory(path + "prefab/equip");
        }
        if (!Directory.Exists(path + "scene"))
        {
            Directory.CreateDirectory(path + "scene");
        }
        path = Application.persistentDataPath + "/xml";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    private void Start()
    {
        // GetString returns an empty string when the key has never been saved, which the check
        // below maps to "1.0".
        nowdownVersion = PlayerPrefs.GetString("V");
        if (nowdownVersion != downVersion)
        {
            if (nowdownVersion == string.Empty)
            {
                nowdownVersion = "1.0";
            }
            StartCoroutine(DownLoadVersion(DownloadData.Server + "AssetBundle/xml/Version"));
        }
        else
        {
            Close();
        }
    }

    private void Update()
    {
        SizeRatio.text = nowSize + "/" + maxSize + "KB";
        // Shows the share of maxSize already counted, with no decimals; for example, 50 of 200 KB
        // shows "25%".
        Ratio.text = (nowSize / maxSize * 100f).ToString("F0") + "%";
    }

    /// <summary>
    /// 下载版本更新内容
    /// </summary>
    private IEnumerator DownLoadVersion(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            Debug.LogError(www.url + "   " + www.error);
            Close();
            yield break;
        }
        string v = www.text;
        Load(v);
    }

    private void Load(string v)
    {
        VersionList = new List<Dictionary<string, FileData>>();
        // The element after the last '\n' is skipped, so the manifest is expected to end with a
        // newline. Each remaining line is one version.
        string[] vs = v.Split('\n');
        for (int i = 0; i < vs.Length - 1; i++)
        {
            Dictionary<string, FileData> fd = new Dictionary<string, FileData>();
            string[] f = vs[i].Split('|');
            // Each entry takes five '|' fields: name, type byte, change byte, size and life. For
            // example, "a|1|0|12|3" gives key "a", Audio, Add, size 12. A field count that is not
            // a multiple of five throws here, and a name repeated within one line makes Add throw.
            for (int j = 0; j < f.Length; j += 5)
            {
                FileData fd2 = new FileData();
                fd2.type = (FType)(byte.Parse(f[j + 1]));
                fd2.change = (CType)(byte.Parse(f[j + 2]));
                fd2.size = int.Parse(f[j + 3]);
                // maxSize adds up the sizes from every version line, including lines that Compare
                // never applies.
                maxSize += fd2.size;
                fd2.life = int.Parse(f[j + 4]);
                fd.Add(f[j], fd2);
            }
            maxSize -= 74035;
            VersionList.Add(fd);
        }
        Compare();
    }

    /// <summary>
    /// 对比资源文件哪些是新增的 哪又些是修改过的、哪又些是要删除的
    /// </summary>
    private void Compare()
    {
        // The minor numbers select manifest lines. For a saved "1.0" and a target "1.1", nr is 0
        // and br is 1, so only VersionList[0] is merged. VersionList must have at least br
        // entries.
        int br = int.Parse(downVersion.Split('.')[1]);
        int nr = int.Parse(nowdownVersion.Split('.')[1]);
        Dictionary<string, FileData> nv = new Dictionary<string, FileData>();
        for (int i = nr; i < br; i++)
        {
            foreach (string n in VersionList[i].Keys)
            {
                FileData fd = VersionList[i][n];
                // A later version replaces an earlier entry for the same file name, so only the
                // last change to each file is acted on.
                if (nv.ContainsKey(n))
                {
                    nv[n] = fd;
                }
                else
                {
                    nv.Add(n, fd);
                }
            }
        }
        StartCoroutine(DownLoadFile(nv));
    }

    private IEnumerator DownLoadFile(Dictionary<string, FileData> nv)
    {
        bool failed = false;
        foreach (string n in nv.Keys)
        {
            FileName.text = n;
            FileData fd = nv[n];
            string path = string.Empty;
            string path2 = string.Empty;
            DownloadData.Kind k = DownloadData.Kind.none;
            DownloadData.Type t = DownloadData.Type.icon;
            // Builds the server URL. Xml files come straight from the server folder, and the other
            // types go through GetPathDown with their type and kind.
            switch (fd.type)
            {
                case FType.Xml:
                    path = DownloadData.Server + "AssetBundle/xml/" + n + ".xml";
                    break;
                case FType.Audio:
                    k = DownloadData.Kind.none;
                    t = DownloadData.Type.audio;
                    path = DownloadData.GetPathDown(n, t, k, true);
                    break;
                case FType.Icon:
                    k = DownloadData.Kind.none;
                    t = DownloadData.Type.icon;
                    path = DownloadData.GetPathDown(n, t, k, true);
                    break;
                case FType.Alive:
                    k = DownloadData.Kind.alive;
                    t = DownloadData.Type.prefab;
                    path = DownloadData.GetPathDown(n, t, k, true);
                    break;
                case FType.Equip:
                    k = DownloadData.Kind.equip;
                    t = DownloadData.Type.prefab;
                    path = DownloadData.GetPathDown(n, t, k, true);
                    break;
                case FType.Effect:
                    k = DownloadData.Kind.effect;
                    t = DownloadData.Type.prefab;
                    path = DownloadData.GetPathDown(n, t, k, true);
                    break;
                case FType.Scene:
                    k = DownloadData.Kind.none;
                    t = DownloadData.Type.scene;
                    path = DownloadData.GetPathDown(n, t, k, true);
                    break;
            }

            string dir = string.Empty;
            switch (fd.type)
            {
                case FType.Xml:
                    dir = Application.persistentDataPath + "/xml/";
                    path2 = dir + n + ".xml";
                    break;
                default:
                    string kind = k + "/";
                    if (k == DownloadData.Kind.none) kind = string.Empty;
                    // The local folder is named after the enum text, matching the folders created
                    // in Awake. Kind none adds no subfolder.
                    dir = Application.persistentDataPath + "/" + t + "/" + kind;
                    path2 = dir + n + ".unity3d";
                    break;
            }

            // Skips any name whose resolved path leaves its folder, such as one containing "../",
            // so nothing is written or deleted outside it.
            if (!IsInsideFolder(dir, path2))
            {
                Debug.LogError("Invalid file name: " + n);
                continue;
            }

            if (fd.change != CType.Delete)
            {
                // Cleared before each check, because only CheckDownloaded or WWWCheck set it when
                // the file is already available locally.
                downed = false;
                yield return StartCoroutine(CheckDownloaded(n, fd, k, t));
                if (!downed)
                {
                    WWW www = new WWW(path);
                    yield return www;

                    if (www.error != null)
                    {
                        failed = true;
                        Debug.LogError(www.url + "   " + www.error);
                    }
                    else
                    {
                        File.WriteAllBytes(path2, www.bytes);
                        nowSize += fd.size;
                        www.Dispose();
                    }
                }
            }
            else
            {
                // Delete entries remove the local file without any download.
                File.Delete(path2);
            }
        }
        // The new version is saved only if no download failed, so a failed run is retried from the
        // old version on the next start. The saved minor number is the count of manifest lines.
        if (!failed) PlayerPrefs.SetString("V", "1." + VersionList.Count);
        Close();
    }

    private IEnumerator CheckDownloaded(string n, FileData fd, DownloadData.Kind k, DownloadData.Type t)
    {
        // Runs only when updating from "1.0". It then reuses a file already in persistentDataPath,
        // or copies the bundled file from the streaming assets "sjhx" folder.
        if (nowdownVersion != "1.0") yield break;
        string path = string.Empty;
        string path2 = string.Empty;
        switch (fd.type)
        {
            case FType.Xml:
                path = Application.persistentDataPath + "/xml/" + n + ".xml";
                break;
            default:
                string kind = k + "/";
                if (k == DownloadData.Kind.none) kind = string.Empty;
                path = Application.persistentDataPath + "/" + t + "/" + kind + n + ".unity3d";
                path2 = Application.streamingAssetsPath + "/sjhx/" + t + "/" + kind + n + ".unity3d";
                break;
        }

        // A file already present counts toward progress but is not fetched again.
        if (File.Exists(path))
        {
            nowSize += fd.size;
            downed = true;
        }
        else if (path2 != string.Empty)
        {
            yield return StartCoroutine(WWWCheck(path, path2, fd.size));
        }
    }

    private static bool IsInsideFolder(string folder, string path)
    {
        // Adding exactly one trailing separator keeps a folder such as "xml" from also matching a
        // sibling like "xml2". The prefix is compared ordinally.
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, System.StringComparison.Ordinal);
    }

    private IEnumerator WWWCheck(string p1, string p2, float s)
    {
        WWW www = new WWW(p2);
        yield return www;

        // On a failed read downed stays false, so DownLoadFile fetches the file from the server
        // instead.
        if (www.error == null)
        {
            File.WriteAllBytes(p1, www.bytes);
            downed = true;
            www.Dispose();
        }
    }

    /// <summary>
    /// Enables the XML and download managers, swaps the two UI objects, and removes this component.
    /// </summary>
    private void Close()
    {
        xm.enabled = true;
        dm.enabled = true;
        xmlDown.SetActive(true);
        versionDown.SetActive(false);
        Destroy(this);
    }
}
