/*
 * Formats seconds as m:ss, dropping fractions: 125.7 gives 2:05.
 */
using UnityEngine;

namespace RaceMode
{
    public class TimeUtil
    {
        public static string ToReadableTime(float time)
        {
            var minutes = Mathf.FloorToInt(time / 60);
            var seconds = Mathf.FloorToInt(time - minutes * 60);

            return $"{minutes:0}:{seconds:00}";
        }
    }
}
