/*
 * Serialized ghost payload for JsonUtility; PositionsV3 builds a fresh Vector3 array from
 * positions on every access.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Ghost
{
    [Serializable]
    public class Ghost
    {
        public string highScoreId;
        public Util.SerializableVector3[] positions;

        public Vector3[] PositionsV3 =>
            positions.Select(pos => (Vector3) pos).ToArray();

    }
}
