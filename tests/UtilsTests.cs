/*
 * Covers standalone helpers: term search, number grouping by culture, a wait that counts real time
 * while the game is paused, reflection over types and private base fields, dictionary deep
 * cloning, serialized types, transform snapshots and path node scores. The shape classes are
 * fixtures for the reflection tests, and the constructor resets the host before each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using static VectorAssert;

/// <summary>
/// Abstract base with one field marked SerializeField and one unmarked field, giving the attribute
/// lookup a positive and a negative case; Square and Triangle3 are its concrete subclasses.
/// </summary>
public abstract class ShapeBase
{
    [SerializeField]
    private int m_sides = 0;

    private int m_unmarked = 0;
}

public class Square : ShapeBase
{
}

public class Triangle3 : ShapeBase
{
}

public class UtilsTests
{
    public UtilsTests()
    {
        Host.Reset();
    }

    [Fact]
    public void SearchNeedsEveryTermAndNoExcludedOne()
    {
        // Terms match without regard to case and all of them must appear, while a term starting
        // with - rejects text that contains the rest of it. Null terms, or a bare -, match
        // anything.
        Assert.True(StringUtils.Search(new[] { "sword", "-rusty" }, "Great SWORD"));
        Assert.False(StringUtils.Search(new[] { "sword", "-rusty" }, "Rusty Sword"));
        Assert.False(StringUtils.Search(new[] { "sword", "shield" }, "Sword"));
        Assert.True(StringUtils.Search(null, "anything"));
        Assert.True(StringUtils.Search(new[] { "-" }, "anything"));
    }

    [Fact]
    public void NumbersAreGroupedForTheCulture()
    {
        // en-US groups thousands with commas and de-DE with dots.
        Assert.Equal("1,234,567", StringUtils.FormatNumberToCulture(new CultureInfo("en-US"), 1234567f));
        Assert.Equal("1.234.567", StringUtils.FormatNumberToCulture(new CultureInfo("de-DE"), 1234567f));
    }

    [Fact]
    public void WaitTimeScaleIndependantCountsRealTimeWhileTheGameIsPaused()
    {
        // A zero wait ends at once. At time scale 0, a one-second wait is still running after 59
        // frames and ends on the 60th, while the scaled Time.time stays 0.
        Assert.False(TimeUtils.WaitTimeScaleIndependant(0f).MoveNext());

        Time.timeScale = 0f;
        IEnumerator wait = TimeUtils.WaitTimeScaleIndependant(1f);
        Assert.True(wait.MoveNext());
        Host.Run(59);
        Assert.True(wait.MoveNext());
        Host.Frame();
        Assert.False(wait.MoveNext());
        Assert.Equal(0f, Time.time);
    }

    [Fact]
    public void AssignableTypesAreTheConcreteOnesOfTheDeclaringAssembly()
    {
        // Only Square and Triangle3 come back; the abstract base is left out.
        List<Type> types = TypeUtils.GetAllAssignableTypes(typeof(ShapeBase));
        Assert.Equal(new HashSet<Type> { typeof(Square), typeof(Triangle3) }, new HashSet<Type>(types));
    }

    [Fact]
    public void DeepCloneDictionaryClonesEachValue()
    {
        Dictionary<string, List<int>> original = new Dictionary<string, List<int>> { { "a", new List<int> { 1 } } };
        // The clone function runs on each value, so adding to the cloned list leaves the original
        // list at { 1 }.
        Dictionary<string, List<int>> clone = TypeUtils.DeepCloneDictionary(original, a_list => new List<int>(a_list));
        clone["a"].Add(2);
        Assert.Equal(new[] { 1 }, original["a"]);
        Assert.Equal(new[] { 1, 2 }, clone["a"]);
    }

    [Fact]
    public void PrivateBaseFieldsAndTheirAttributesAreFound()
    {
        // The private field is found on the base class, and a missing name gives null.
        Assert.Equal(typeof(ShapeBase), TypeUtils.GetFieldRecursive(typeof(Square), "m_sides").DeclaringType);
        Assert.Null(TypeUtils.GetFieldRecursive(typeof(Square), "m_missing"));
        Assert.NotNull(TypeUtils.GetAttribute<SerializeField>(TypeUtils.GetFieldRecursive(typeof(Square), "m_sides")));
        Assert.Null(TypeUtils.GetAttribute<SerializeField>(TypeUtils.GetFieldRecursive(typeof(Square), "m_unmarked")));
    }

    [Fact]
    public void SerializableSystemTypeResolvesItsTypeAfterLoading()
    {
        SerializableSystemType type = new SerializableSystemType(typeof(Dictionary<string, Square>));
        // Loading sets only the serialized fields, leaving the cached type empty.
        Host.Set(type, "m_SystemType", null);
        Assert.Equal(typeof(Dictionary<string, Square>), type.SystemType);
        // Name is the generic type's own name with its arity, not the closed type with its
        // arguments.
        Assert.Equal("Dictionary`2", type.Name);
    }

    [Fact]
    public void TransformInfoCopiesTheWorldPlacementOnce()
    {
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(1f, 2f, 3f);
        parent.localRotation = Quaternion.AngleAxis(90f, Vector3.up);
        Transform child = new GameObject("child").transform;
        child.parent = parent;
        child.localPosition = new Vector3(1f, 0f, 0f);
        child.localRotation = Quaternion.identity;

        // The parent at (1,2,3), turned 90 degrees about Y, maps the child's local (1,0,0) to
        // world (0,0,-1), so the world position is (1,2,2) and forward points along +X. Moving the
        // parent afterwards must leave the snapshot unchanged.
        TransformInfo info = new TransformInfo(child);
        parent.position = Vector3.zero;
        AssertClose(new Vector3(1f, 2f, 2f), info.position);
        AssertClose(new Vector3(1f, 0f, 0f), info.rotation * new Vector3(0f, 0f, 1f));
    }

    [Fact]
    public void FScoreIsTheCostSoFarPlusTheEstimate()
    {
        SimplePathNode node = new GameObject("node").AddComponent<SimplePathNode>();
        // FScore = 14 + 30 = 44.
        node.GCost = 14;
        node.HScore = 30;
        Assert.Equal(44, node.FScore);
    }
}
