using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static VectorAssert;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Records the messages that the engine sends it.
/// </summary>
public class LifeCycleProbe : MonoBehaviour
{
    public static List<string> Log = new List<string>();
    public static bool HideOnAwake;

    private void Awake() { Log.Add(name + ".Awake"); gameObject.SetActive(!HideOnAwake); }
    private void OnEnable() { Log.Add(name + ".OnEnable"); }
    private void Start() { Log.Add(name + ".Start"); }
    private void Update() { Log.Add(name + ".Update"); }
    private void LateUpdate() { Log.Add(name + ".LateUpdate"); }
    private void OnDisable() { Log.Add(name + ".OnDisable"); }
    private void OnDestroy() { Log.Add(name + ".OnDestroy"); }
}

public class CoroutineProbe : MonoBehaviour
{
    public List<string> Steps = new List<string>();

    public IEnumerator Outer()
    {
        Steps.Add("outer begins");
        yield return Inner();
        Steps.Add("outer ends at " + Time.time.ToString("0.00"));
    }

    private IEnumerator Inner()
    {
        Steps.Add("inner begins");
        yield return null;
        yield return new WaitForSeconds(0.5f);
        Steps.Add("inner ends at " + Time.time.ToString("0.00"));
    }
}

public class StartRoutineProbe : MonoBehaviour
{
    public int Reached;

    private IEnumerator Start()
    {
        Reached = 1;
        yield return null;
        Reached = 2;
    }
}

public class LinkProbe : MonoBehaviour
{
    public GameObject Inner;
    public GameObject Outer;
    public int[] Numbers;
    private int m_unserialized = 0;
    public bool InnerSetAtAwake;

    private void Awake()
    {
        InnerSetAtAwake = Inner != null;
    }
}

public class EngineTests
{
    public EngineTests()
    {
        Host.Reset();
        LifeCycleProbe.Log.Clear();
        LifeCycleProbe.HideOnAwake = false;
    }

    [Fact]
    public void MessagesFollowUnitysLifeCycle()
    {
        GameObject gameObject = new GameObject("a");
        gameObject.AddComponent<LifeCycleProbe>();
        Assert.Equal(new[] { "a.Awake", "a.OnEnable" }, LifeCycleProbe.Log);

        Host.Frame();
        Host.Frame();
        Assert.Equal(new[] { "a.Awake", "a.OnEnable", "a.Start", "a.Update", "a.LateUpdate", "a.Update", "a.LateUpdate" }, LifeCycleProbe.Log);

        LifeCycleProbe.Log.Clear();
        gameObject.SetActive(false);
        Host.Frame();
        gameObject.SetActive(true);
        Object.Destroy(gameObject);
        Assert.Equal(new[] { "a.OnDisable", "a.OnEnable" }, LifeCycleProbe.Log);
        Host.Frame();
        Assert.Equal(new[] { "a.OnDisable", "a.OnEnable", "a.Update", "a.LateUpdate", "a.OnDisable", "a.OnDestroy" }, LifeCycleProbe.Log);
    }

    [Fact]
    public void InactiveObjectsWakeWhenTheirParentIsActivated()
    {
        GameObject parent = new GameObject("parent");
        GameObject child = new GameObject("child");
        child.transform.parent = parent.transform;
        parent.SetActive(false);
        LifeCycleProbe probe = child.AddComponent<LifeCycleProbe>();
        probe.enabled = false;
        Host.Frame();
        Assert.Empty(LifeCycleProbe.Log);
        Assert.False(child.activeInHierarchy);

        parent.SetActive(true);
        Host.Frame();
        Assert.Equal(new[] { "child.Awake" }, LifeCycleProbe.Log);

        probe.enabled = true;
        Host.Frame();
        Assert.Equal(new[] { "child.Awake", "child.OnEnable", "child.Start", "child.Update", "child.LateUpdate" }, LifeCycleProbe.Log);
    }

    [Fact]
    public void OnDisableOnlyFollowsOnEnable()
    {
        LifeCycleProbe.HideOnAwake = true;
        GameObject gameObject = new GameObject("a");
        LifeCycleProbe probe = gameObject.AddComponent<LifeCycleProbe>();
        probe.enabled = false;
        Assert.Equal(new[] { "a.Awake" }, LifeCycleProbe.Log);

        gameObject.SetActive(true);
        probe.enabled = true;
        probe.enabled = true;
        Object.Destroy(gameObject);
        Host.Frame();
        Assert.Equal(new[] { "a.Awake", "a.OnEnable", "a.Start", "a.Update", "a.LateUpdate", "a.OnDisable", "a.OnDestroy" }, LifeCycleProbe.Log);
    }

    [Fact]
    public void DestroyedObjectsEqualNullAfterTheFrame()
    {
        GameObject gameObject = new GameObject("a");
        LifeCycleProbe probe = gameObject.AddComponent<LifeCycleProbe>();
        Object.Destroy(probe);
        Assert.True(probe != null);
        Host.Frame();

        Assert.True(probe == null);
        Assert.False(probe);
        Assert.False(ReferenceEquals(probe, null));
        Assert.Null(gameObject.GetComponent<LifeCycleProbe>());
        Assert.True(gameObject != null);
    }

    [Fact]
    public void CoroutinesWaitForFramesScaledSecondsAndNestedRoutines()
    {
        CoroutineProbe probe = new GameObject("a").AddComponent<CoroutineProbe>();
        Time.timeScale = 0.5f;
        probe.StartCoroutine(probe.Outer());
        Assert.Equal(new[] { "outer begins", "inner begins" }, probe.Steps);

        // One frame for the null, then 0.5 s of scaled time at half speed: 60 frames.
        Host.Run(60);
        Assert.Equal(2, probe.Steps.Count);
        Host.Frame();
        Assert.Equal(new[] { "outer begins", "inner begins", "inner ends at 0.51", "outer ends at 0.51" }, probe.Steps);
    }

    [Fact]
    public void DeactivatingAnObjectStopsItsCoroutines()
    {
        StartRoutineProbe probe = new GameObject("a").AddComponent<StartRoutineProbe>();
        Host.Frame();
        Assert.Equal(1, probe.Reached);

        probe.gameObject.SetActive(false);
        probe.gameObject.SetActive(true);
        Host.Run(2);
        Assert.Equal(1, probe.Reached);
    }

    [Fact]
    public void InstantiateCopiesTheHierarchyAndPointsItsReferencesAtTheCopy()
    {
        GameObject outer = new GameObject("outer");
        GameObject original = new GameObject("original");
        original.SetActive(false);
        GameObject inner = new GameObject("inner");
        inner.transform.parent = original.transform;
        inner.transform.localPosition = new Vector3(0f, 2f, 0f);
        LinkProbe probe = original.AddComponent<LinkProbe>();
        probe.Inner = inner;
        probe.Outer = outer;
        probe.Numbers = new[] { 1, 2 };
        Host.Set(probe, "m_unserialized", 7);
        original.SetActive(true);

        LinkProbe copy = Object.Instantiate(probe);
        Assert.Equal("original(Clone)", copy.name);
        Assert.True(copy.InnerSetAtAwake);
        Assert.Equal("inner", copy.Inner.name);
        Assert.NotSame(inner, copy.Inner);
        Assert.Same(copy.transform, copy.Inner.transform.parent);
        AssertClose(new Vector3(0f, 2f, 0f), copy.Inner.transform.position);
        Assert.Same(outer, copy.Outer);
        Assert.Equal(new[] { 1, 2 }, copy.Numbers);
        Assert.NotSame(probe.Numbers, copy.Numbers);
        Assert.Equal(0, typeof(LinkProbe).GetField("m_unserialized", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(copy));
    }

    [Fact]
    public void ParentingKeepsTheWorldPlacement()
    {
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(10f, 0f, 0f);
        parent.localRotation = Quaternion.AngleAxis(90f, Vector3.up);
        parent.localScale = new Vector3(2f, 2f, 2f);
        Transform child = new GameObject("child").transform;
        child.position = new Vector3(10f, 0f, -4f);

        child.parent = parent;
        AssertClose(new Vector3(10f, 0f, -4f), child.position);
        AssertClose(new Vector3(2f, 0f, 0f), child.localPosition);
        AssertClose(new Vector3(0.5f, 0.5f, 0.5f), child.localScale);

        parent.position = new Vector3(0f, 1f, 0f);
        AssertClose(new Vector3(0f, 1f, -4f), child.position);
        AssertClose(new Vector3(0f, 1f, -4f), parent.localToWorldMatrix.MultiplyPoint3x4(child.localPosition));
    }
}

public static class VectorAssert
{
    public static void AssertClose(Vector3 a_expected, Vector3 a_actual)
    {
        Assert.True((a_expected - a_actual).magnitude < 1e-4f, "expected " + a_expected + ", was " + a_actual);
    }
}
