/*
 * A plain x, y, z triple that serializers can handle, cast explicitly to Unity's Vector3.
 */
using System;
using UnityEngine;

namespace Util
{
    [Serializable]
    public struct SerializableVector3
    {
        public float x;
        public float y;
        public float z;

        public static explicit operator Vector3(SerializableVector3 vector) =>
            new Vector3(vector.x, vector.y, vector.z);
    }
}
