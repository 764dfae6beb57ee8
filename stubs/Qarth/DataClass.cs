// Replacement for the Qarth framework's save classes, written from the game's calls: data classes mark a
// shared recorder dirty, and DataClassHandler keeps one data object saved as JSON (Newtonsoft.Json) in
// <persistentDataPath>/<key>.json.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Qarth
{
    public class DataDirtyRecorder
    {
        public bool isDirty;
    }

    public class DataDirtyHandler
    {
        protected DataDirtyRecorder m_Recorder;

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_Recorder = recorder;
        }

        public void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.isDirty = true;
            }
        }
    }

    public class IDataClass : DataDirtyHandler
    {
        public virtual void InitWithEmptyData()
        {
        }

        public virtual void OnDataLoadFinish()
        {
        }
    }

    public class DataClassHandler<T> where T : IDataClass, new()
    {
        private static T s_Data;
        private static string s_FileNameKey;

        public static T data
        {
            get { return s_Data; }
        }

        private static string filePath
        {
            get { return Path.Combine(Application.persistentDataPath, s_FileNameKey + ".json"); }
        }

        protected static void SetFileNameKey(string key)
        {
            s_FileNameKey = key;
        }

        /// <summary>Reads the saved file, or makes new empty data when there is none.</summary>
        public static void Load()
        {
            if (File.Exists(filePath))
            {
                s_Data = JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
            }
            else
            {
                s_Data = new T();
                s_Data.InitWithEmptyData();
            }
            s_Data.OnDataLoadFinish();
            Host.onClear += () => s_Data = null;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(filePath, JsonConvert.SerializeObject(s_Data, Formatting.Indented));
        }

        /// <summary>Saves about a second after the data turns dirty.</summary>
        protected static void EnableAutoSave(DataDirtyRecorder recorder)
        {
            Timer.S.Post2Scale(count =>
            {
                if (recorder.isDirty)
                {
                    recorder.isDirty = false;
                    Save();
                }
            }, 1, -1);
        }
    }
}
