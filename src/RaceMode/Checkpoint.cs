/*
 * A track gate that plays its sound when passed; CompareTo orders checkpoints by their sibling
 * position in the scene hierarchy.
 */
using System;
using UnityEngine;

namespace RaceMode
{
    public class Checkpoint : MonoBehaviour, IComparable<Checkpoint>
    {
        [SerializeField]
        private AudioSource passThrough;

        public void PassThrough()
        {
            passThrough.Play();
        }

        public int CompareTo(Checkpoint other)
        {
            return transform.GetSiblingIndex().CompareTo(other.transform.GetSiblingIndex());
        }
    }
}
