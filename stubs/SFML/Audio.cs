// Stand-in binding: the SFML.Audio types the game calls, over CSFML 2.5 (libcsfml-audio).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    public class SoundBuffer
    {
        internal readonly IntPtr CPointer;

        public SoundBuffer(string filename)
        {
            CPointer = sfSoundBuffer_createFromFile(filename);
            // A failed load throws IOException, where SFML.Net throws LoadingFailedException. This
            // stub never frees the native buffer, while SFML.Net's SoundBuffer is disposable.
            if (CPointer == IntPtr.Zero)
            {
                throw new IOException("Failed to load sound " + filename);
            }
        }

        [DllImport("csfml-audio")] private static extern IntPtr sfSoundBuffer_createFromFile(string filename);
    }

    public class Sound
    {
        private readonly IntPtr handle = sfSound_create();
        private float volume = 100;

        public Sound(SoundBuffer buffer)
        {
            sfSound_setBuffer(handle, buffer.CPointer);
        }

        public float Volume
        {
            get => volume;
            set
            {
                volume = value;
                sfSound_setVolume(handle, value);
            }
        }

        public void Play() => sfSound_play(handle);

        [DllImport("csfml-audio")] private static extern IntPtr sfSound_create();
        [DllImport("csfml-audio")] private static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
        [DllImport("csfml-audio")] private static extern void sfSound_setVolume(IntPtr sound, float volume);
        [DllImport("csfml-audio")] private static extern void sfSound_play(IntPtr sound);
    }
}
