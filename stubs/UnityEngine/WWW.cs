// Engine stand-in (plain): downloads and asset bundles. http:// goes over the network (the game
// server stand-in on this machine), file:// reads the disk; a request completes in the constructor.
// Real bundles are binary engine files; this stand-in reads a text format, one asset a line:
// "AssetName: TypeName TypeName ...", a GameObject asset carrying components of those types; the first
// line is the main asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class YieldInstruction
    {
        public virtual bool keepWaiting
        {
            get { return false; }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone = true;
        public float progress = 1;
    }

    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient mClient = new HttpClient();
        private AssetBundle mAssetBundle;
        private bool mBundleRead;

        public string url;
        public byte[] bytes = new byte[0];
        public string error;
        public bool isDone;
        public float progress;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                {
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                }
                else
                {
                    HttpResponseMessage r = postData == null
                        ? mClient.GetAsync(url).GetAwaiter().GetResult()
                        : mClient.PostAsync(url, new ByteArrayContent(postData)).GetAwaiter().GetResult();
                    bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if ((int)r.StatusCode >= 400)
                    {
                        error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
            progress = 1;
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            // The bytes are not decoded: the texture is always 1 by 1 and only holds them, unlike
            // Unity, which decodes the image at its real size.
            get { return new Texture2D(1, 1) { data = bytes }; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!mBundleRead)
                {
                    mBundleRead = true;
                    mAssetBundle = error == null ? AssetBundle.Read(text) : null;
                }
                return mAssetBundle;
            }
        }

        /// <summary>
        /// Releases nothing in this stub, unlike Unity's WWW, which frees its download here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AssetBundle : Object
    {
        private List<GameObject> mAssets = new List<GameObject>();

        public Object mainAsset
        {
            get { return mAssets.Count > 0 ? mAssets[0] : null; }
        }

        // Null when the text is not in the bundle format or names an unknown type.
        internal static AssetBundle Read(string text)
        {
            AssetBundle bundle = new AssetBundle();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    return null;
                }
                GameObject go = new GameObject(line.Substring(0, colon).Trim(), true);
                foreach (string typeName in line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(typeName))
                        .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
                    if (type == null)
                    {
                        return null;
                    }
                    go.AddComponent(type);
                }
                bundle.mAssets.Add(go);
            }
            return bundle.mAssets.Count == 0 ? null : bundle;
        }

        public Object Load(string name)
        {
            return mAssets.FirstOrDefault(a => a.name == name);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (GameObject go in mAssets)
                {
                    go.mDestroyed = true;
                }
            }
            mDestroyed = true;
        }
    }
}
