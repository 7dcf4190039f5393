/*
 * A serializable pair of colours that SurfaceGlow hands on to SurfaceDetails.
 */
using System;
using UnityEngine;

namespace WildGlow
{
    [Serializable]
    public struct Style
    {
        public Color Color, Accent;
    }
}
