/*
 * Scrolls pooled scenery props along both sides of a road to fake forward motion. Each
 * CaravanScrollingProp describes one prefab with its width, sideways offset, density and scale
 * ranges, and holds its inactive and active instances. CaravanScrollingPropList groups these
 * entries with road width and speed. On enable the component fills the pools, resets both spawn
 * cursors to the back end of the road and runs Update a thousand times so the road starts full.
 * Each Update moves active props towards negative z, returns those past the back end to the pool,
 * then spawns from each side's cursor until it passes the front end.
 */
using UnityEngine;
using System.Collections.Generic;
using Fentera.RNG;
using System;

namespace Fentera.Environment
{
    [Serializable]
    public class CaravanScrollingProp
    {
        public GameObject GameObject;
        /// <summary>
        /// Length along z taken by one instance. The spawn cursor advances by Width, and the
        /// instance is centred half a Width past the cursor.
        /// </summary>
        public float Width;

        /// <summary>
        /// Extra sideways gap beyond half the road width. A value between Min and Max is drawn for
        /// each spawn.
        /// </summary>
        [RangeAttribute(0, 50)]
        public float MinDistancePushedOut;        
        [RangeAttribute(0, 50)]
        public float MaxDistancePushedOut;
        /// <summary>
        /// Chance that a roll which picks this entry actually spawns. The roll is
        /// UnityEngine.Random.Range(0, 1) and spawns when it is at most Density, so 1 always spawns
        /// and 0 almost never does.
        /// </summary>
        [RangeAttribute(0, 1)]
        public float Density = 0.5f;
        [RangeAttribute(0, 3)]
        public float MinScale = 1;
        [RangeAttribute(0, 3)]
        public float MaxScale = 1;

        public bool RandomRotaion;
        /// <summary>
        /// Number of instances SetCurrentPropList creates up front. When the pool is empty during
        /// spawning it grows by one.
        /// </summary>
        public int InitialPoolSize = 30;

        /// <summary>
        /// These lists are kept at runtime only. An instance moves from PooledGameObjects to
        /// ActiveGameObjects when it spawns, and back when it scrolls past the back end.
        /// </summary>
        [NonSerialized]
        public List<GameObject> PooledGameObjects = new List<GameObject>();
        [NonSerialized]
        public List<GameObject> ActiveGameObjects = new List<GameObject>();
    }

    [Serializable]
    public class CaravanScrollingPropList
    {
        /// <summary>
        /// Each spawn roll picks one entry by index through m_rng, before that entry's Density
        /// check.
        /// </summary>
        public CaravanScrollingProp[] m_props = new CaravanScrollingProp[0];

        /// <summary>
        /// Props are placed at plus or minus (RoadWidth / 2 + pushed-out distance) on x.
        /// </summary>
        [RangeAttribute(0, 20)]
        public float RoadWidth = 15;
        /// <summary>
        /// Scroll speed is Speed plus SpeedVariation times Perlin noise sampled at accumulated time
        /// times SpeedVariationRate. For example, Speed 1, SpeedVariation 1 and noise 0.4 give 1.4
        /// units per second.
        /// </summary>
        [RangeAttribute(0, 10)]
        public float Speed = 1;
        [RangeAttribute(0, 10)]
        public float SpeedVariation = 1;
        [RangeAttribute(0, 10)]
        public float SpeedVariationRate = 1;
    }

    public class CaravanScrollingProps : MonoBehaviour
    {
        public enum CaravanScrollingSide
        {
            Left,
            Right,
        }

        /// <summary>
        /// The inspector-configured list that OnEnable loads.
        /// </summary>
        [SerializeField]
        private CaravanScrollingPropList m_propList = new CaravanScrollingPropList();
        /// <summary>
        /// The loaded list whose instances exist. UnloadPropList sets it to null on disable.
        /// </summary>
        private CaravanScrollingPropList m_currentPropList;
        /// <summary>
        /// Parent of every instance, created in Awake, so all instance positions are in this
        /// object's local space.
        /// </summary>
        private Transform m_propRoot;

        [Space]
        [SerializeField]
        [RangeAttribute(10, 60)]
        private float m_roadLength = 30;
        /// <summary>
        /// Per-side spawn cursors in local z, marking where the next prop's back edge goes. They
        /// move back with the props and are clamped at the back end.
        /// </summary>
        private float m_currentPositionLeft;
        private float m_currentPositionRight;

        /// <summary>
        /// Sample position for the speed noise. It keeps growing across frames and during prewarm.
        /// </summary>
        private float m_accumulatedTime;
        private Fentera.RNG.IRNG m_rng = new Fentera.RNG.SystemRNG(0);

        #region MonoBehaviour

        private void Awake()
        {
            // The root gets an identity local transform and this object's layer, so instances line
            // up with this object.
            GameObject propRootGameObject = new GameObject("Prop Root");
            m_propRoot = propRootGameObject.GetComponent<Transform>();

            m_propRoot.parent = this.transform;
            m_propRoot.localPosition = Vector3.zero;
            m_propRoot.localRotation = Quaternion.identity;
            m_propRoot.localScale = Vector3.one;

            propRootGameObject.layer = this.gameObject.layer;
        }

        private void OnEnable()
        {
            // This must run before Prewarm, because Update reads m_currentPropList.
            SetCurrentPropList(m_propList);

            // Both cursors start at the back end, so the prewarm loop fills the whole road length.
            m_currentPositionLeft = -m_roadLength * 0.5f;
            m_currentPositionRight = -m_roadLength * 0.5f;
            Prewarm();
        }

        private void OnDisable()
        {
            // Destroys every pooled and active instance and clears m_currentPropList, so the next
            // OnEnable rebuilds the pools from InitialPoolSize.
            UnloadPropList(ref m_currentPropList);
        }

        private void Update()
        {
            // Props move first, so a cursor that dropped back this frame is refilled in the same
            // frame.
            MoveProps();
            CreatePropsIfRequired();
        }

        #endregion

        private void Prewarm()
        {
            // Each call moves props by the current frame's deltaTime and then refills, spreading
            // props along the road instead of starting empty.
            for (int i = 0; i < 1000; ++i)
            {
                Update();
            }
        }

        private void CreatePropsIfRequired()
        {
            CreatePropsIfRequiredForSide(CaravanScrollingSide.Left);
            CreatePropsIfRequiredForSide(CaravanScrollingSide.Right);            
        }

        private void CreatePropsIfRequiredForSide(CaravanScrollingSide a_side)
        {
            // Caps failed density rolls and zero-width spawns so a low or zero density, or a zero
            // width, cannot loop forever in one frame.
            const int MaxSpawnLoops = 50;
            int spawnLoops = 0;
            
            float currentPosition = (a_side == CaravanScrollingSide.Left) ? m_currentPositionLeft : m_currentPositionRight;
            // The Left side places props at positive x and the Right side at negative x.
            float dirSign = (a_side == CaravanScrollingSide.Left) ? 1.0f : -1.0f;            

            // Spawns until the cursor passes the front end. For example, with road length 30
            // (front end 15), a cursor at 10 and props of width 4, props are centred at 12 and 16
            // and the cursor ends at 18.
            while (currentPosition <= m_roadLength * 0.5f && spawnLoops < MaxSpawnLoops)
            {
                int propIndex = m_rng.NextInt(0, m_currentPropList.m_props.Length);

                // This density roll uses UnityEngine.Random, not m_rng.
                if (UnityEngine.Random.Range(0.0f, 1.0f) > m_currentPropList.m_props[propIndex].Density)
                {
                    ++spawnLoops;
                    continue;
                }

                if (m_currentPropList.m_props[propIndex].PooledGameObjects.Count == 0)
                {
                    // An empty pool grows by one instance, so spawning does not wait for a
                    // recycled instance.
                    AddPooled(m_currentPropList.m_props[propIndex], 1);
                }

                if (m_currentPropList.m_props[propIndex].PooledGameObjects.Count > 0)
                {
                    CaravanScrollingProp prop = m_currentPropList.m_props[propIndex];

                    // Takes the last pooled instance, so RemoveAt works on the end of the list.
                    GameObject spawnedGameObject = prop.PooledGameObjects[prop.PooledGameObjects.Count - 1];
                    prop.PooledGameObjects.RemoveAt(prop.PooledGameObjects.Count - 1);
                    prop.ActiveGameObjects.Add(spawnedGameObject);

                    spawnedGameObject.SetActive(true);

                    float distancePushedOut = m_rng.NextFloat(prop.MinDistancePushedOut, prop.MaxDistancePushedOut);
                    // For example, on the Right side with RoadWidth 15 and a pushed-out distance
                    // of 3, x is -(7.5 + 3) = -10.5, and z is the cursor plus half the Width.
                    spawnedGameObject.transform.localPosition = new Vector3((m_currentPropList.RoadWidth * 0.5f + distancePushedOut) * dirSign, 0, currentPosition + prop.Width * 0.5f);
                    float scale = m_rng.NextFloat(prop.MinScale, prop.MaxScale);
                    // Scale is uniform on all three axes.
                    spawnedGameObject.transform.localScale = new Vector3(scale, scale, scale);

                    // Without RandomRotaion the instance keeps its current rotation, which for a
                    // reused instance is the one it already had.
                    if (prop.RandomRotaion)
                    {
                        spawnedGameObject.transform.localRotation = Quaternion.AngleAxis(m_rng.NextFloat(0, 360), Vector3.up);
                    }

                    // A zero Width never moves the cursor, so that prop counts toward the loop
                    // cap.
                    currentPosition += prop.Width;
                    if (prop.Width <= 0.0f)
                    {
                        ++spawnLoops;
                    }
                }
                else
                {
                    // A spawn that still finds no pooled instance counts toward the loop cap.
                    ++spawnLoops;
                }
            }

            // Writes the advanced cursor back to the field for that side.
            if (a_side == CaravanScrollingSide.Left)
            {
                m_currentPositionLeft = currentPosition;
            }
            else
            {
                m_currentPositionRight = currentPosition;
            }
        }

        /// <summary>
        /// Every active instance of every entry shifts by the same -speed * deltaTime along z.
        /// </summary>
        private void MoveProps()
        {
            m_accumulatedTime += Time.deltaTime;

            float speed = m_currentPropList.Speed + m_currentPropList.SpeedVariation * Mathf.PerlinNoise(m_accumulatedTime * m_currentPropList.SpeedVariationRate, 0);
            
            float moveForwardsDelta = -speed * Time.deltaTime;
            float minZPosition = -m_roadLength * 0.5f;

            for (int category = 0; category < m_currentPropList.m_props.Length; ++category)
            {
                CaravanScrollingProp prop = m_currentPropList.m_props[category];

                // Iterates backwards so that RemoveAt does not skip the next element.
                for (int i = prop.ActiveGameObjects.Count - 1; i >= 0; --i)
                {
                    GameObject spawnedGameObject = prop.ActiveGameObjects[i];

                    // An instance destroyed elsewhere is dropped from the active list with a
                    // warning, before its transform is read.
                    if (spawnedGameObject == null)
                    {
                        Debug.LogWarning("Null scrolling prop of type: " + prop.GameObject.name);
                        prop.ActiveGameObjects.RemoveAt(i);
                        continue;
                    }

                    Transform propTransform = spawnedGameObject.transform;

                    Vector3 position = propTransform.localPosition;
                    position.z += moveForwardsDelta;
                    propTransform.localPosition = position;

                    // An instance past the back end is deactivated and returned to its entry's
                    // pool.
                    if (position.z < minZPosition)
                    {
                        spawnedGameObject.SetActive(false);
                        prop.PooledGameObjects.Add(spawnedGameObject);
                        prop.ActiveGameObjects.RemoveAt(i);
                    }
                }
            }

            // Cursors move with the props so the next spawn stays flush against the last one.
            // Clamping at the back end stops a side that spawned nothing from drifting ever
            // further back.
            m_currentPositionLeft += moveForwardsDelta;
            m_currentPositionRight += moveForwardsDelta;

            m_currentPositionLeft = System.Math.Max(m_currentPositionLeft, minZPosition);
            m_currentPositionRight = System.Math.Max(m_currentPositionRight, minZPosition);
        }

        private void SetCurrentPropList(CaravanScrollingPropList a_propList)
        {
            // Switching to a different list first destroys the old list's instances. Loading the
            // same list again keeps them and adds InitialPoolSize more to each entry.
            if(m_currentPropList != null && m_currentPropList != a_propList)
            {
                UnloadPropList(ref m_currentPropList);
            }

            for (int category = 0; category < a_propList.m_props.Length; ++category)
            {
                AddPooled(a_propList.m_props[category], a_propList.m_props[category].InitialPoolSize);
            }

            m_currentPropList = a_propList;
        }

        /// <summary>
        /// Each new instance is parented under the prop root, deactivated, and given this object's
        /// layer on itself and every descendant.
        /// </summary>
        public void AddPooled(CaravanScrollingProp a_prop, int a_count)
        {
            for (int i = 0; i < a_count; ++i)
            {
                GameObject pooledGameObject = UnityEngine.Object.Instantiate(a_prop.GameObject);
                pooledGameObject.transform.parent = m_propRoot;
                pooledGameObject.SetActive(false);
                pooledGameObject.layer = this.gameObject.layer;
                // GetComponentsInChildren is called with includeInactive true, so descendants of
                // the just-deactivated instance are covered too.
                SetLayerRecursively(pooledGameObject, this.gameObject.layer);
                a_prop.PooledGameObjects.Add(pooledGameObject);
            }
        }

        public void RemoveAllPooled(CaravanScrollingProp a_prop)
        {
            for (int i = 0; i < a_prop.PooledGameObjects.Count; ++i)
            {
                Destroy(a_prop.PooledGameObjects[i]);
            }
            a_prop.PooledGameObjects.Clear();

        }

        public void RemoveAllActive(CaravanScrollingProp a_prop)
        {
            for (int i = 0; i < a_prop.ActiveGameObjects.Count; ++i)
            {
                Destroy(a_prop.ActiveGameObjects[i]);
            }
            a_prop.ActiveGameObjects.Clear();
        }

        /// <summary>
        /// Taking the list by ref lets the caller's field be set to null.
        /// </summary>
        private void UnloadPropList(ref CaravanScrollingPropList a_propList)
        {
            for (int category = 0; category < a_propList.m_props.Length; ++category)
            {
                RemoveAllPooled(a_propList.m_props[category]);
                RemoveAllActive(a_propList.m_props[category]);
            }
            a_propList = null;
        }

        void SetLayerRecursively(GameObject a_gameObject, int a_layer)
        {
            foreach (Transform t in a_gameObject.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = a_layer;
            }
        }
    }
}
