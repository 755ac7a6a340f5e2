using System;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class BossTests
{
    readonly ITestOutputHelper o;
    public BossTests(ITestOutputHelper o) { this.o = o; }
    static object F(object x, string n) { Type t = x.GetType(); while (t != null) { var f = t.GetField(n, BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public); if (f != null) return f.GetValue(x); t = t.BaseType; } return null; }

    [Fact]
    public void Probe()
    {
        Play.Load("Stage01", () => ObscuredPrefs.SetBool("HaveSeenStartScene", true));
        var sw = System.Diagnostics.Stopwatch.StartNew();
        BossBase boss = GamePlayManager.instance.bossObject.GetComponent<BossBase>();
        for (int i = 0; i < 120; i++)
        {
            string log = Play.Do("wait 1");
            o.WriteLine(i + " st=" + F(boss, "_bossState") + " meet=" + boss.meetLevel + " hp=" + boss.GetHPRate() + " phase=" + GamePlayManager.instance.currentPhase + " score=" + GamePlayManager.instance.score + " idx=" + StageManager.instance.GetCurrentIndex() + " game=" + GamePlayManager.instance.state + " dhp=" + DragonControl.instance.currentHP + " bosspos=" + boss.transform.position + " ms=" + sw.ElapsedMilliseconds);
            if (log.Length > 0) o.WriteLine(log.Length > 600 ? log.Substring(0, 600) : log);
        }
    }
}
