// Stand-in for the SVGA gift-effect player (Svga.SvgaPlayer): keeps the loaded file and counts the loops out, one per frame.
using System;
using System.IO;
using UnityEngine;

namespace Svga
{
    public class SvgaPlayer : MonoBehaviour
    {
        byte[] data;
        int loopsLeft;
        Action onFinished;

        /// <summary>Size in bytes of the last file loaded (0 before any).</summary>
        public int LoadedBytes { get { return data == null ? 0 : data.Length; } }
        public bool IsPlaying { get; private set; }

        public void LoadSvgaFileData(Stream svgaFileBuffer)
        {
            using (MemoryStream copy = new MemoryStream())
            {
                svgaFileBuffer.CopyTo(copy);
                data = copy.ToArray();
            }
        }

        /// <summary>Plays n loops (at least one); each Update finishes one; after the last the callback runs.</summary>
        public void Play(int n, Action callback = null)
        {
            loopsLeft = Math.Max(1, n);
            onFinished = callback;
            IsPlaying = true;
        }

        void Update()
        {
            if (!IsPlaying) return;
            if (--loopsLeft > 0) return;
            IsPlaying = false;
            Action done = onFinished;
            onFinished = null;
            if (done != null) done();
        }
    }
}
