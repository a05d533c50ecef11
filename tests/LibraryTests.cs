/*
 * Tests parts of the game's code that need no scene: time formatting, the cubic Bezier helper, the
 * big-endian reader, JSON round trips of serializable data types and the ScriptableInput attribute
 * on an engine profile's field.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Pod;
using RaceMode;
using UnityEngine;
using UnityMeshSimplifierGaia;
using Xunit;
using ZenneDor.Addressables1;

public class LibraryTests
{
    [Fact]
    public void ReadableTimeTruncatesToMinutesAndSeconds()
    {
        Assert.Equal("2:05", TimeUtil.ToReadableTime(125.7f));
        // 59.99 s shows as 0:59, not 1:00, so seconds are cut, not rounded.
        Assert.Equal("0:59", TimeUtil.ToReadableTime(59.99f));
    }

    [Fact]
    public void BezierCurveRunsFromFirstToLastPointThroughTheCurve()
    {
        var points = new List<Vector3>();
        Vector3 p1 = Vector3.zero, p2 = new Vector3(0, 4, 0), p3 = new Vector3(4, 4, 0), p4 = new Vector3(4, 0, 0);

        BezierCurve.GetBezierCurve(p1, p2, p3, p4, points);

        Assert.Equal(p1, points[0]);
        Assert.Equal(p4, points[^1]);
        // At t = 0.5 a cubic Bezier is (p1 + 3 p2 + 3 p3 + p4) / 8.
        var middle = (p1 + 3 * p2 + 3 * p3 + p4) / 8;
        // points[5] is taken to be the t = 0.5 sample, within 1e-4.
        Assert.True((points[5] - middle).magnitude < 1e-4f);
    }

    [Fact]
    public void BinaryReaderMacReadsOnlyUInt16BigEndian()
    {
        var reader = new BinaryReaderMac(new MemoryStream(new byte[] { 1, 2, 1, 2 }));

        // Bytes 1, 2 read big-endian give 1 × 256 + 2 = 258; the next pair gives 513 = 2 × 256 +
        // 1, the little-endian reading, so only ReadUInt16 swaps bytes.
        Assert.Equal(258, reader.ReadUInt16());
        Assert.Equal(513, reader.ReadInt16());
    }

    [Fact]
    public void DataTypesSerializeTheirFields()
    {
        var entry = JsonUtility.FromJson<PWAddressableContentPackEntry>(
            JsonUtility.ToJson(new PWAddressableContentPackEntry { m_name = "rock" }));
        // m_folderIndex was never set, yet it comes back as -1 after the round trip.
        Assert.Equal(("rock", -1), (entry.m_name, entry.m_folderIndex));

        var messages = JsonUtility.FromJson<GaiaMessages>(JsonUtility.ToJson(new GaiaMessages { title = "t" }));
        Assert.Equal(("t", null), (messages.title, messages.url));

        var shape = JsonUtility.FromJson<BlendShape>(JsonUtility.ToJson(new BlendShape("smile", new BlendShapeFrame[2])));
        Assert.Equal(("smile", 2), (shape.ShapeName, shape.Frames.Length));

        var input = typeof(EngineScriptableObject).GetField("speed").GetCustomAttribute<UI.ScriptableInput>();
        Assert.Equal(("Acceleration", "Movement"), (input.Label, input.Group));
    }
}
