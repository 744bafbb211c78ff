// Stand-in for Unity's rendering and animation types. They hold state only: nothing is drawn, a
// texture's pixels are blank. Texture, Texture2D (EncodeToPNG gives a valid blank PNG), TextureFormat,
// RenderTexture, Camera, Material, Renderer, MeshRenderer, Sprite, TextAsset, Animator,
// AnimatorStateInfo, StateMachineBehaviour, ParticleSystem.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Base of textures.
    /// </summary>
    public class Texture : Object
    {
        [SerializeField] internal int m_width;
        [SerializeField] internal int m_height;
    }

    /// <summary>
    /// Pixel formats.
    /// </summary>
    public enum TextureFormat
    {
        /// <summary>8 bits per channel, alpha first.</summary>
        ARGB32 = 5
    }

    /// <summary>
    /// A texture in memory. Its pixels are blank (transparent black).
    /// </summary>
    public sealed class Texture2D : Texture
    {
        private int m_applyCount;

        /// <summary>
        /// Creates a texture of the given size.
        /// </summary>
        public Texture2D(int a_width, int a_height, TextureFormat a_format, bool a_mipChain)
        {
            m_width = a_width;
            m_height = a_height;
        }

        private Texture2D()
        {
        }

        /// <summary>
        /// Copies pixels from the active render texture; rendered pixels are blank, so the texture stays blank.
        /// </summary>
        public void ReadPixels(Rect a_source, int a_destX, int a_destY)
        {
            if (RenderTexture.active == null)
            {
                Debug.LogError("ReadPixels called with no active RenderTexture.");
            }
        }

        /// <summary>
        /// Uploads pixel changes (counted; there is no GPU).
        /// </summary>
        public void Apply()
        {
            m_applyCount++;
        }

        /// <summary>
        /// A PNG file of the texture's size with blank (transparent black) RGBA pixels.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            int width = Math.Max(1, m_width);
            int height = Math.Max(1, m_height);
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

                var header = new byte[13];
                WriteBigEndian(header, 0, (uint)width);
                WriteBigEndian(header, 4, (uint)height);
                header[8] = 8;  // bits per channel
                header[9] = 6;  // RGBA
                WriteChunk(png, "IHDR", header);

                using (var compressed = new MemoryStream())
                {
                    using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                    {
                        // Each row: filter type 0 then 4 zero bytes per pixel.
                        var row = new byte[1 + width * 4];
                        for (int y = 0; y < height; y++)
                        {
                            zlib.Write(row, 0, row.Length);
                        }
                    }
                    WriteChunk(png, "IDAT", compressed.ToArray());
                }
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void WriteChunk(Stream a_stream, string a_type, byte[] a_data)
        {
            var length = new byte[4];
            WriteBigEndian(length, 0, (uint)a_data.Length);
            a_stream.Write(length, 0, 4);
            byte[] typeAndData = new byte[4 + a_data.Length];
            Encoding.ASCII.GetBytes(a_type, 0, 4, typeAndData, 0);
            Buffer.BlockCopy(a_data, 0, typeAndData, 4, a_data.Length);
            a_stream.Write(typeAndData, 0, typeAndData.Length);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32.Compute(typeAndData));
            a_stream.Write(crc, 0, 4);
        }

        private static void WriteBigEndian(byte[] a_buffer, int a_offset, uint a_value)
        {
            a_buffer[a_offset] = (byte)(a_value >> 24);
            a_buffer[a_offset + 1] = (byte)(a_value >> 16);
            a_buffer[a_offset + 2] = (byte)(a_value >> 8);
            a_buffer[a_offset + 3] = (byte)a_value;
        }
    }

    /// <summary>
    /// A render target.
    /// </summary>
    public class RenderTexture : Texture
    {
        private bool m_isCreated;
        private bool m_hasContents;

        /// <summary>
        /// The target ReadPixels reads from.
        /// </summary>
        public static RenderTexture active { get; set; }

        /// <summary>
        /// Creates a render texture of the given size.
        /// </summary>
        public RenderTexture(int a_width, int a_height, int a_depth)
        {
            m_width = a_width;
            m_height = a_height;
        }

        /// <summary>
        /// Creates the (blank) surface.
        /// </summary>
        public bool Create()
        {
            m_isCreated = true;
            m_hasContents = true;
            return true;
        }

        /// <summary>
        /// Marks the contents as no longer needed.
        /// </summary>
        public void DiscardContents()
        {
            m_hasContents = false;
        }

        /// <summary>
        /// Releases the surface.
        /// </summary>
        public void Release()
        {
            m_isCreated = false;
            m_hasContents = false;
        }
    }

    /// <summary>
    /// A camera; Render draws nothing visible.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] private float m_aspect = 1f;
        [SerializeField] private float m_orthographicSize = 5f;
        [SerializeField] private RenderTexture m_targetTexture;
        private int m_renderCount;

        /// <summary>Width divided by height.</summary>
        public float aspect
        {
            get { return m_aspect; }
            set { m_aspect = value; }
        }

        /// <summary>Half the view height of an orthographic camera.</summary>
        public float orthographicSize
        {
            get { return m_orthographicSize; }
            set { m_orthographicSize = value; }
        }

        /// <summary>Where the camera renders to (null: the screen).</summary>
        public RenderTexture targetTexture
        {
            get { return m_targetTexture; }
            set { m_targetTexture = value; }
        }

        /// <summary>
        /// Renders once (counted; nothing is drawn).
        /// </summary>
        public void Render()
        {
            m_renderCount++;
        }
    }

    /// <summary>
    /// A material; texture offsets set on it are kept per property name.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> m_textureOffsets = new Dictionary<string, Vector2>();

        /// <summary>
        /// Sets a texture property's UV offset.
        /// </summary>
        public void SetTextureOffset(string a_name, Vector2 a_value)
        {
            m_textureOffsets[a_name] = a_value;
        }

        /// <summary>
        /// A texture property's UV offset (zero when never set).
        /// </summary>
        public Vector2 GetTextureOffset(string a_name)
        {
            return m_textureOffsets.TryGetValue(a_name, out Vector2 offset) ? offset : Vector2.zero;
        }
    }

    /// <summary>
    /// Base of renderers.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] private Material m_sharedMaterial;

        /// <summary>
        /// The material shared with other renderers.
        /// </summary>
        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }
    }

    /// <summary>
    /// Renders a mesh.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// A 2D image: a part of a texture.
    /// </summary>
    public sealed class Sprite : Object
    {
        [SerializeField] private Texture2D m_texture;
        [SerializeField] private Rect m_rect;
        [SerializeField] private Vector2 m_pivot;

        /// <summary>
        /// A sprite over a rectangle of a texture.
        /// </summary>
        public static Sprite Create(Texture2D a_texture, Rect a_rect, Vector2 a_pivot)
        {
            return new Sprite { m_texture = a_texture, m_rect = a_rect, m_pivot = a_pivot };
        }
    }

    /// <summary>
    /// A text file asset.
    /// </summary>
    public class TextAsset : Object
    {
        [SerializeField] private string m_text = string.Empty;

        /// <summary>
        /// A text asset holding a_text.
        /// </summary>
        public TextAsset(string a_text)
        {
            m_text = a_text;
        }

        private TextAsset()
        {
        }

        /// <summary>
        /// The file's text.
        /// </summary>
        public string text
        {
            get { return m_text; }
        }
    }

    /// <summary>
    /// State of an animator state (passed to state machine behaviours).
    /// </summary>
    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// Plays animations; here it remembers the triggers and bools set on it.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly HashSet<int> m_triggers = new HashSet<int>();
        private readonly Dictionary<int, bool> m_bools = new Dictionary<int, bool>();

        /// <summary>
        /// The id of a parameter or state name.
        /// </summary>
        public static int StringToHash(string a_name)
        {
            return unchecked((int)Crc32.Compute(Encoding.UTF8.GetBytes(a_name ?? string.Empty)));
        }

        /// <summary>
        /// True once its GameObject is active.
        /// </summary>
        public bool isInitialized
        {
            get { return !m_isDestroyed && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// Sets a trigger parameter.
        /// </summary>
        public void SetTrigger(int a_id)
        {
            m_triggers.Add(a_id);
        }

        /// <summary>
        /// Sets a bool parameter.
        /// </summary>
        public void SetBool(int a_id, bool a_value)
        {
            m_bools[a_id] = a_value;
        }

        /// <summary>
        /// A bool parameter's value; for a trigger, true while it is set.
        /// </summary>
        public bool GetBool(int a_id)
        {
            return m_triggers.Contains(a_id) || (m_bools.TryGetValue(a_id, out bool value) && value);
        }

        /// <summary>
        /// Rebinds the animated properties; parameters go back to their defaults.
        /// </summary>
        public void Rebind()
        {
            m_triggers.Clear();
            m_bools.Clear();
        }
    }

    /// <summary>
    /// A script attached to an animator state.
    /// </summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// Called when the state is entered (no default action).
        /// </summary>
        public virtual void OnStateEnter(Animator a_animator, AnimatorStateInfo a_stateInfo, int a_layerIndex)
        {
        }

        /// <summary>
        /// Called when the state is left (no default action).
        /// </summary>
        public virtual void OnStateExit(Animator a_animator, AnimatorStateInfo a_stateInfo, int a_layerIndex)
        {
        }
    }

    /// <summary>
    /// A particle effect: its settings and whether it is playing.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private bool m_loop = true;
        [SerializeField] private float m_duration = 5f;
        [SerializeField] private float m_rateOverTime = 10f;
        private bool m_isPlaying;

        /// <summary>True between Play and Stop.</summary>
        public bool isPlaying
        {
            get { return m_isPlaying; }
        }

        /// <summary>Starts emitting.</summary>
        public void Play()
        {
            m_isPlaying = true;
        }

        /// <summary>Stops emitting.</summary>
        public void Stop()
        {
            m_isPlaying = false;
        }

        /// <summary>The main settings (a handle: changes through a copy apply to the system).</summary>
        public MainModule main
        {
            get { return new MainModule(this); }
        }

        /// <summary>The emission settings (a handle).</summary>
        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        /// <summary>
        /// Handle to the main settings.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem a_system)
            {
                m_system = a_system;
            }

            /// <summary>Whether the system loops.</summary>
            public bool loop
            {
                get { return m_system.m_loop; }
                set { m_system.m_loop = value; }
            }

            /// <summary>Length of one cycle in seconds.</summary>
            public float duration
            {
                get { return m_system.m_duration; }
                set { m_system.m_duration = value; }
            }
        }

        /// <summary>
        /// Handle to the emission settings.
        /// </summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem m_system;

            internal EmissionModule(ParticleSystem a_system)
            {
                m_system = a_system;
            }

            /// <summary>Particles emitted per second.</summary>
            public MinMaxCurve rateOverTime
            {
                get { return new MinMaxCurve(m_system.m_rateOverTime); }
                set { m_system.m_rateOverTime = value.m_constant; }
            }
        }

        /// <summary>
        /// A value that may vary; only constants are used.
        /// </summary>
        public struct MinMaxCurve
        {
            internal readonly float m_constant;

            /// <summary>A constant value.</summary>
            public MinMaxCurve(float a_constant)
            {
                m_constant = a_constant;
            }

            /// <summary>A constant value.</summary>
            public static implicit operator MinMaxCurve(float a_constant)
            {
                return new MinMaxCurve(a_constant);
            }
        }
    }
}
