// Stand-in for the Unity engine's audio, animation, rendering and web classes: they hold their values and play or draw nothing; WWW does real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class AudioClip : Object { }

    // There is no sound device: playing only marks the source as playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public void Play() { }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string state;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public void Play(string stateName) { state = stateName; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // There is no renderer: the screen reads as blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            WriteInt(header, width);
            WriteInt(header, height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            MemoryStream data = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
                z.Write(new byte[(width * 4 + 1) * height], 0, (width * 4 + 1) * height);
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(Stream s, long value)
        {
            s.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            WriteInt(s, ~crc);
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    // A real HTTP request: GET, or POST of a form; a coroutine that yields it resumes once it is answered.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
        string mText, mError;
        bool finished;

        public WWW(string url) { request = client.GetAsync(url); }
        public WWW(string url, WWWForm form) { request = client.PostAsync(url, new FormUrlEncodedContent(form.fields)); }

        public string text { get { Wait(); return mText; } }
        public string error { get { Wait(); return mError; } }

        internal void Wait()
        {
            if (finished)
                return;
            finished = true;
            try
            {
                HttpResponseMessage response = request.Result;
                mText = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    mError = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (AggregateException e)
            {
                mError = e.InnerException.Message;
                mText = "";
            }
        }
    }
}
