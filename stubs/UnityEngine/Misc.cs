// Stand-in for the Unity engine: Debug, Application, Screen, SystemInfo, Random, LayerMask, QualitySettings, attributes.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>Log to the output of the run.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.Out.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Out.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Platforms the code compares with.</summary>
    public enum RuntimePlatform
    {
        OSXPlayer,
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    /// <summary>The running program.</summary>
    public static class Application
    {
        /// <summary>Env var PERSISTENT_DATA_PATH, read each call, else "save" under the working directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                {
                    p = System.IO.Path.Combine(Environment.CurrentDirectory, "save");
                }
                System.IO.Directory.CreateDirectory(p);
                return p;
            }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>The language of the machine's UI culture (Chinese for zh, English otherwise).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                System.Globalization.CultureInfo c = System.Globalization.CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName != "zh")
                {
                    return SystemLanguage.English;
                }
                return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        public static void Quit()
        {
            EngineHost.quit = true;
        }

        /// <summary>There is no screen to capture: writes nothing.</summary>
        public static void CaptureScreenshot(string filename)
        {
        }
    }

    /// <summary>Languages the code compares with.</summary>
    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English
    }

    /// <summary>Screen orientations the code sets.</summary>
    public enum ScreenOrientation
    {
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    /// <summary>The screen: 1280x720.</summary>
    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    /// <summary>Facts about the device.</summary>
    public static class SystemInfo
    {
        /// <summary>A stable id for this machine: a hash of its name and user, no developer's id.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    /// <summary>Texture quality.</summary>
    public static class QualitySettings
    {
        public static int masterTextureLimit;
    }

    /// <summary>Random numbers: int Range excludes max, float Range includes it.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return rng.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            double u = rng.Next(0, (1 << 24) + 1) / (double)(1 << 24);
            return (float)(min + u * (max - min));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    float x = (float)(rng.NextDouble() * 2 - 1);
                    float y = (float)(rng.NextDouble() * 2 - 1);
                    if (x * x + y * y <= 1)
                    {
                        return new Vector2(x, y);
                    }
                }
            }
        }
    }

    /// <summary>Layer names; built-ins Default (0) and UI (5), then the start's names from 8 on.</summary>
    public struct LayerMask
    {
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 } };
        internal static int next = 8;

        public static int NameToLayer(string layerName)
        {
            int l;
            return layerName != null && layers.TryGetValue(layerName, out l) ? l : -1;
        }
    }

    /// <summary>Marks a static method the engine runs once before the first scene.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    /// <summary>Editor hint (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    /// <summary>Editor hint (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>Editor hint (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
