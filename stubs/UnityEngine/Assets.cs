// Stand-in for the Unity engine: sound and art. No sound is made and nothing is drawn: an
// AudioSource keeps its settings and what it last played; art is a named placeholder of a size.
using System;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Unity gives AudioClip no public constructor and makes clips with AudioClip.Create, while
        /// this stub makes one from a name alone.
        /// </summary>
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool mute, loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>The clip and volume that PlayOneShot last played.</summary>
        public AudioClip lastOneShot { get; private set; }
        public float lastOneShotVolume { get; private set; }

        /// <summary>
        /// Unlike Unity, where isPlaying turns false once a non-looping clip ends, here it stays
        /// true after Play until Stop is called, since nothing is played.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            lastOneShotVolume = volumeScale;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        Color32[] m_pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color32[width * height];
        }

        public Color32 GetPixel(int x, int y) { return m_pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color32 color) { m_pixels[y * width + x] = color; }

        /// <summary>Row 0 is the bottom of the texture, as in the engine; a PNG's first row is its top.</summary>
        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = GetPixel(x, y);
                    png.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, height - 1 - y);
                }
            using (MemoryStream stream = new MemoryStream())
            {
                png.Save(stream);
                return stream.ToArray();
            }
        }

        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            width = png.Width;
            height = png.Height;
            m_pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, height - 1 - y);
                    SetPixel(x, y, new Color32(p.R, p.G, p.B, p.A));
                }
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0, 0, width, height);
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color32[] colors32 = new Color32[0];
        public int[] triangles = new int[0];
    }
}
