using UnityEngine;

public static class CommonFunction
{
    /// <summary>
    /// 랜덤하지만 겹치지 않는 숫자의 배열을 바로 int 배열로 만들어서 출력.
    /// </summary>
    public static int[] GetRandomIntArray(int size, int maxIndex, bool sameValueInArray)
    {
        //랜덤하지만 겹치지 않는 숫자의 배열을 바로 int 배열로 만들어서 출력.
        //maxIndex는 최대 숫자
        //sameValueInArray true면 겹치는 값 가능(사실 취지와 다름, 의미 없음.)

        if (sameValueInArray == false && maxIndex < size) Debug.LogError("MaxIndex must be bigger than size if sameValueInArray is false");

        int[] newArray = new int[size];

        for (int i = 0; i < size; i++)
        {
            int getIndex = Random.Range(0, maxIndex);
            if (sameValueInArray == false)
            {
                while (true)
                {
                    bool isSame = false;
                    getIndex = Random.Range(0, maxIndex);
                    for (int j = 0; j < i; j++)
                    {
                        if (newArray[j] == getIndex) { isSame = true; break; }
                    }
                    if (isSame == false) break;
                }
            }

            newArray[i] = getIndex;
        }

        return newArray;

    }

    public static Vector3 LimitInBoundVecor(Vector3 vTarget)
    {
        Vector3 resultVector = Vector3.zero;

        return resultVector;
    }
}
