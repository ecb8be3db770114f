/*
 * Audio clips; shoot and melee play when the matching attack mode fires.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct SoundData
    {
        public AudioClip shoot;
        public AudioClip melee;
        public AudioClip jump;
    }
}
