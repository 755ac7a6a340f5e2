// The stage scenes "Stage01" and "Stage02".
using UnityEngine;

public static class StageScene
{
    public static void Build(int stageIndex)
    {
    }
}
