/*
 * Defines a 3×3 grid of spawn points: x is -6, 0 or 6 for left, center and right, y is 6, 0 or -6
 * for up, middle and down, and z is always 0. GetRandomLine picks a middle-row lane;
 * GetRandomPosition takes indices from CommonFunction and maps each through GetPoint.
 */
using UnityEngine;

namespace CommonValue
{
    public static class CommonPosition
    {
        public static Vector3 LEFTLINE = new Vector3(-6, 0, 0);
        public static Vector3 CENTERLINE = new Vector3(0, 0, 0);
        public static Vector3 RIGHTLINE = new Vector3(6, 0, 0);

        public static Vector3 LEFTUP = new Vector3(-6, 6, 0);
        public static Vector3 CENTERUP = new Vector3(0, 6, 0);
        public static Vector3 RIGHTUP = new Vector3(6, 6, 0);

        public static Vector3 LEFTDOWN = new Vector3(-6, -6, 0);
        public static Vector3 CENTERDOWN = new Vector3(0, -6, 0);
        public static Vector3 RIGHTDOWN = new Vector3(6, -6, 0);

        public static Vector3 GetRandomLine()
        {
            // With int arguments Random.Range excludes the maximum, so this yields 0, 1 or 2 with
            // equal chance.
            switch (Random.Range(0, 3))
            {
                case 0:
                    {
                        return LEFTLINE;
                    }
                case 1:
                    {
                        return CENTERLINE;
                    }
                case 2:
                    {
                        return RIGHTLINE;
                    }
            }

            Debug.LogError("RandomLine Error");
            return Vector3.zero;
        }

        public static Vector3[] GetRandomPosition(int size)
        {
            // The grid has nine points, hence 9; the result length follows the returned array
            // rather than size.
            int[] rlist = CommonFunction.GetRandomIntArray(size, 9, false);
            Vector3[] resultPoint = new Vector3[rlist.Length];
            for (int i = 0; i < rlist.Length; i++)
            {
                resultPoint[i] = GetPoint(rlist[i]);
            }
            return resultPoint;
        }

        /// <summary>
        /// Indices run row by row from the top, left to right: 0 to 2 are the up row, 3 to 5 the
        /// middle lanes, 6 to 8 the down row; e.g. 7 gives CENTERDOWN (0, -6, 0).
        /// </summary>
        public static Vector3 GetPoint(int index)
        {
            switch (index)
            {
                case 0:
                    return CommonPosition.LEFTUP;
                case 1:
                    return CommonPosition.CENTERUP;
                case 2:
                    return CommonPosition.RIGHTUP;
                case 3:
                    return CommonPosition.LEFTLINE;
                case 4:
                    return CommonPosition.CENTERLINE;
                case 5:
                    return CommonPosition.RIGHTLINE;
                case 6:
                    return CommonPosition.LEFTDOWN;
                case 7:
                    return CommonPosition.CENTERDOWN;
                case 8:
                    return CommonPosition.RIGHTDOWN;
            }

            // Any index outside 0 to 8, including negatives, logs an error and returns the origin,
            // the same point as CENTERLINE.
            Debug.LogError("Index Error");

            return Vector3.zero;
        }
    }
}
