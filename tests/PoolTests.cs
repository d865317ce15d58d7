/*
 * Checks how pooled objects are made, parked and reused. xUnit builds a new instance for each
 * test, so the constructor's Host.Reset, the inactive prefab holder and a fresh PoolManager come
 * before every test. Prefabs come from Prefab, pools from indexing the manager by prefab, and
 * objects go back through ObjectUtils.Destroy. The cases cover components restored on reuse,
 * pre-filling with CreateInPool, placement under a parent, prefabs with a CameraShake kept out of
 * pooling, and a TemporaryCameraTarget that returns itself on a timer.
 */
using UnityEngine;
using Xunit;
using static VectorAssert;

public class PoolTests
{
    private readonly GameObject m_assets;
    private readonly PoolManager m_manager;

    public PoolTests()
    {
        Host.Reset();
        // Prefabs live outside the scene: an inactive holder keeps them from running.
        m_assets = new GameObject("assets");
        m_assets.SetActive(false);
        m_manager = new GameObject("pools").AddComponent<PoolManager>();
    }

    /// <summary>
    /// The prefab's own activeSelf stays true while its holder keeps it inactive in the hierarchy,
    /// so clones made from it can start active.
    /// </summary>
    private GameObject Prefab(string a_name)
    {
        GameObject prefab = new GameObject(a_name);
        prefab.transform.parent = m_assets.transform;
        return prefab;
    }

    [Fact]
    public void APoolHandsBackAFreedObjectResetRatherThanANewOne()
    {
        GameObject prefab = Prefab("spark");
        GameObject child = new GameObject("glow");
        child.transform.parent = prefab.transform;
        child.AddComponent<ParticleSystem>();
        child.AddComponent<Light>();
        child.AddComponent<UITexture>();
        Pool pool = m_manager[prefab];
        // Indexing the manager twice with one prefab must give the same pool.
        Assert.Same(pool, m_manager[prefab]);

        GameObject spark = (GameObject)pool.Get();
        Assert.Equal("spark(Clone)", spark.name);
        ParticleSystem particles = spark.GetComponentInChildren<ParticleSystem>();
        // EmissionModule is a struct handle, but setting enabled on this copy still changes the
        // system. Emission, playback and the light are switched off here so that the later asserts
        // prove reuse turns them back on.
        ParticleSystem.EmissionModule emission = particles.emission;
        emission.enabled = false;
        particles.Stop(true);
        spark.GetComponentInChildren<Light>().enabled = false;

        ObjectUtils.Destroy(spark);
        Assert.False(spark.activeSelf);
        // The true argument is needed because spark is inactive now, and without it
        // GetComponentInChildren would skip the texture.
        Assert.True(spark.GetComponentInChildren<UITexture>(true).InPool);
        Assert.Same(pool.transform, spark.transform.parent);

        Assert.Same(spark, pool.Get(new Vector3(1f, 2f, 3f), Quaternion.identity));
        Assert.True(spark.activeSelf);
        AssertClose(new Vector3(1f, 2f, 3f), spark.transform.position);
        Assert.True(particles.emission.enabled);
        Assert.False(particles.isStopped);
        Assert.True(spark.GetComponentInChildren<Light>().enabled);
        Assert.False(spark.GetComponentInChildren<UITexture>().InPool);
        // The only freed object is in use again, so this Get must make a new one.
        Assert.NotSame(spark, pool.Get());
    }

    [Fact]
    public void CreateInPoolFillsThePoolAheadOfUse()
    {
        Pool pool = m_manager[Prefab("coin")];
        GameObject made = (GameObject)pool.CreateInPool();
        Assert.False(made.activeSelf);
        Assert.Same(made, pool.Get());
    }

    [Fact]
    public void UnderAnotherParentAPooledObjectTakesThePrefabsLocalPlacement()
    {
        GameObject prefab = Prefab("hat");
        prefab.transform.localPosition = new Vector3(0f, 1f, 0f);
        Transform head = new GameObject("head").transform;
        head.position = new Vector3(5f, 0f, 0f);
        Pool pool = m_manager[prefab];

        GameObject first = (GameObject)pool.Get(head);
        AssertClose(new Vector3(5f, 1f, 0f), first.transform.position);
        ObjectUtils.Destroy(first);
        GameObject again = (GameObject)pool.Get(head);
        Assert.Same(first, again);
        Assert.Same(head, again.transform.parent);
        // Prefab local (0,1,0) under head at (5,0,0) gives world (5,1,0), on reuse just as on
        // first creation.
        AssertClose(new Vector3(5f, 1f, 0f), again.transform.position);
    }

    [Fact]
    public void ObjectsThatShakeTheCameraAreNotPooled()
    {
        GameObject prefab = Prefab("quake");
        prefab.AddComponent<CameraShake>();
        Pool pool = m_manager[prefab];

        Assert.Null(pool.CreateInPool());
        Host.Frame();
        Assert.Empty(pool.GetComponentsInChildren<CameraShake>(true));
        GameObject quake = (GameObject)pool.Get();
        Assert.Null(quake.GetComponent<PoolItem>());
        ObjectUtils.Destroy(quake);
        Host.Frame();
        // Unity's overloaded == is true for a destroyed object while the C# reference is still
        // set, which Assert.Null would not detect.
        Assert.True(quake == null);
    }

    [Fact]
    public void ATemporaryCameraTargetGoesBackToItsPoolWhenItsTimeIsUp()
    {
        GameObject prefab = Prefab("target");
        prefab.AddComponent<TemporaryCameraTarget>();
        TemporaryCameraTarget target = ((GameObject)m_manager[prefab].Get()).GetComponent<TemporaryCameraTarget>();

        target.Init(0.5f);
        Host.Run(20);
        // The second Init must restart the countdown. Here 0.5 seconds falls between 29 and 31
        // frames, so if the first deadline had held, the target would have gone inactive about 30
        // frames after the first call, long before the check 49 frames later.
        target.Init(0.5f);
        Host.Run(29);
        Assert.True(target.gameObject.activeSelf);
        Host.Run(2);
        Assert.False(target.gameObject.activeSelf);
        // The object still exists, so the timer parked it rather than destroying it.
        Assert.True(target != null);
    }
}
