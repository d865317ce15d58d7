using Fentera.Quality;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Fentera.GC
{
  /// <summary>
  /// Performs configuration of GC at platform and application level.
  /// </summary>
  public class GarbageCollectionManager : MonoBehaviour, IGlobalSingleton
  {
    /// <summary>
    /// Static so the static InvokeGarbageCollector can set it. It is read and cleared when
    /// UpdateStatistics next sees the heap shrink.
    /// </summary>
    private static bool m_garbageCollectionInvokedManually;

    private Texture2D m_guiBackgroundTexture;

    #region Debug Messaging

    /// <summary>
    /// String used to display notifications on screen indicating last GC event (if enabled)
    /// </summary>
    private string m_notifcationString = string.Empty;

    /// <summary>
    /// GUISkin used in debug indicator drawing
    /// </summary>
    private GUIStyle m_debugStyle = new GUIStyle();

    const string k_category = "Experiments";

    #endregion Debug Messaging

    #region Singleton

    /// <summary>
    /// The capacity matches the 15-frame window used for the average in UpdateStatistics.
    /// </summary>
    private List<long> m_previousAllocationDeltas = new List<long>(15);

    // Private Set

    public static GarbageCollectionManager Instance { get; private set; }

    #endregion

    #region Statistics Accessors

    #region PublicAPI
    /// <summary>
    /// FD.1:FD_052 - The GarbageCollectionManager shall provide access to current GC Statistics.
    /// </summary>
    public long CurrentTotalGCAllocation { get; private set; }


    /// <summary>
    /// Heap total in the frame before the last detected drop.
    /// </summary>
    public long MaxGCTotalAllocation { get; private set; }

    public long AmountFreedLastCollection { get; private set; }

    /// <summary>
    /// Negative in a frame where a collection freed more than was allocated.
    /// </summary>
    public long AllocationDeltaLastFrame { get; private set; }

    /// <summary>
    /// Never reset, so it holds the largest delta seen since startup.
    /// </summary>
    public long LargestAllocationDeltaInFrame { get; private set; }

    /// <summary>
    /// Integer mean of up to the last 15 positive deltas. Frames with zero or negative deltas are
    /// left out. Example: deltas 100 and 301 give 200.
    /// </summary>
    public long AverageAllocationDeltaPerFrame { get; private set; }


    /// <summary>
    /// Uses unscaled time, so pausing or changing the time scale does not change it.
    /// </summary>
    public float TimeSinceLastCollectionSeconds { get; private set; }

    /// <summary>
    /// Time it took in SI between previous and current collection.
    /// </summary>
    public float PreviousTimeTakenUntilCollectionSeconds { get; private set; }

    /// <summary>
    /// Time it took in SI for the current frame to collect GC.
    /// </summary>
    public float PreviousFrameTimeTakenToCollectSeconds { get; private set; }

    /// <summary>
    /// True if previous collection for which we captured values was manually invoked
    /// </summary>
    public bool PreviousCollectionWasManuallyInvoked { get; private set; }

    #endregion

    #region Debug Functionality

    /// <summary>
    /// FD.1:FD_053 - The GarbageCollectionManager shall provide an on screen indicator of GC statistics if enabled.
    /// </summary>
    [Debug( "Enable GC Debug", "Displays statistics about GC" ), DebugCategory( "Options" )]
    public static bool EnableGCDebugGUI { get; set; }

    /// <summary>
    /// FD.1:FD_054 - The GarbageCollectionManager shall provide an on screen indicator when GC occurs if enabled.
    /// </summary>
    [Debug( "Enable GC Indicator", "Enables an indicator that appears for a short time when GC occurs" ), DebugCategory( "Options" )]
    public static bool EnableGCIndicator { get; set; }

    /// <summary>
    /// FD.1:FD_055 - The GarbageCollectionManager shall provide make large allocation of 50mb to increase heap size through debug console.
    /// </summary>
    [Debug( "Grow Mono Heap 50MB", "Makse large 50mb allocation to grow mono heap" ), DebugCategory( k_category )]
    static void PerformLargeAllocation50MB()
    {
      PerformLargeAllocation( 50 );
    }

    /// <summary>
    /// FD.1:FD_056 - The GarbageCollectionManager shall provide make large allocation of 100mb to increase heap size through debug console.
    /// </summary>
    [Debug( "Grow Mono Heap 100MB", "Makse large 100mb allocation to grow mono heap" ), DebugCategory( k_category )]
    static void PerformLargeAllocation100MB()
    {
      PerformLargeAllocation( 100 );
    }

    /// <summary>
    /// FD.1:FD_057 - The GarbageCollectionManager shall provide make large allocation of 200mb to increase heap size through debug console.
    /// </summary>
    [Debug( "Grow Mono Heap 200MB", "Makse large 200mb allocation to grow mono heap" ), DebugCategory( k_category )]
    static void PerformLargeAllocation200MB()
    {
      PerformLargeAllocation( 200 );
    }

    /// <summary>
    /// FD.1:FD_058 - The GarbageCollectionManager shall provide a method to invoke the garbage collection.
    /// </summary>
    [Debug( "Invoke GC", "" ), DebugCategory( k_category )]
    static void InvokeGC()
    {
      InvokeGarbageCollector();
    }

    #endregion Debug Functionality

    #endregion Statistics Accessors

    #region Mono Awake, OnDestroy,  and Update

    /// <summary>
    /// Perform initial variable setup.
    /// </summary>
    private void Awake()
    {
      // A newer instance replaces Instance. OnDestroy clears it only if it still points to this
      // one.
      Instance = this;
      DontDestroyOnLoad( this );

      // A 1x1 black texture at half alpha, used as the debug style's background.
      m_guiBackgroundTexture = new Texture2D( 1, 1 );
      m_guiBackgroundTexture.SetPixel( 0, 0, new Color( 0f, 0f, 0f, 0.5f ) );
      m_guiBackgroundTexture.Apply();

      m_debugStyle.normal.background = m_guiBackgroundTexture;

      // Inflate the heap a bit to provide enough initial memory space
      switch ( QualitySettingsManager.GetPlatform() )
      {
      case Quality.Platform.Switch:
        PerformLargeAllocation( 100 );
        break;
      case Quality.Platform.PC:
      case Quality.Platform.PS4:
      case Quality.Platform.PS4Pro_1080:
      case Quality.Platform.XboxOne:
      case Quality.Platform.XboxOneS:
      case Quality.Platform.XboxOneScorpio:
      case Quality.Platform.PS4Pro:
        PerformLargeAllocation( 200 );
        break;
      }

      // Initial allocation after full initialization
      CurrentTotalGCAllocation = System.GC.GetTotalMemory( false );
    }


    /// <summary>
    /// Destroy the singleton.
    /// </summary>
    private void OnDestroy()
    {
      if ( Instance == this )
      {
        Instance = null;
      }
    }

    private void Update()
    {
      UpdateStatistics();
    }

    #endregion

    #region Static Functions

    /// <summary>
    /// FD.1:FD_003 - The GarbageCollectionManager shall provide a method to invoke the garbage collection.
    /// </summary>
    public static void InvokeGarbageCollector()
    {
      // The collection shows up only on the next Update, which then copies this flag into
      // PreviousCollectionWasManuallyInvoked.
      System.GC.Collect();
      m_garbageCollectionInvokedManually = true;
    }

    #endregion

    #region Instance Functions

    /// <summary>
    /// Update all statistics for the frame.
    /// </summary>
    private void UpdateStatistics()
    {
      // Retreive number of bytes currently allocated on the managed heap
      long newAllocation = System.GC.GetTotalMemory( false );


      // Calculate current delta
      AllocationDeltaLastFrame = newAllocation - CurrentTotalGCAllocation;

      // Store largest allocation delta
      if ( AllocationDeltaLastFrame > LargestAllocationDeltaInFrame )
      {
        LargestAllocationDeltaInFrame = AllocationDeltaLastFrame;
      }

      // Store averages for frames where allocation took place
      if ( AllocationDeltaLastFrame > 0 )
      {
        m_previousAllocationDeltas.Add( AllocationDeltaLastFrame );

        if ( m_previousAllocationDeltas.Count > 15 )
        {
          m_previousAllocationDeltas.RemoveAt( 0 );
        }

        AverageAllocationDeltaPerFrame = 0;
        for ( int i = 0; i < m_previousAllocationDeltas.Count; ++i )
        {
          AverageAllocationDeltaPerFrame += m_previousAllocationDeltas[i];
        }
        // Count is at least 1 here because a delta was just added. The division truncates.
        AverageAllocationDeltaPerFrame /= m_previousAllocationDeltas.Count;
      }

      // Increment time between collections
      TimeSinceLastCollectionSeconds += Time.unscaledDeltaTime;

      // On Collection, grab all statistics
      if ( newAllocation < CurrentTotalGCAllocation )
      {
        // Current allocation is max during the frame where GC took place.
        MaxGCTotalAllocation = CurrentTotalGCAllocation;

        // Amount GC Freed
        AmountFreedLastCollection = CurrentTotalGCAllocation - newAllocation;

        // Time since last collection
        PreviousTimeTakenUntilCollectionSeconds = TimeSinceLastCollectionSeconds;
        TimeSinceLastCollectionSeconds = 0;

        // Time the GC took this frame
        PreviousFrameTimeTakenToCollectSeconds = Time.unscaledDeltaTime;

        if ( EnableGCIndicator )
        {
          m_notifcationString = "GC occurred after " + PreviousTimeTakenUntilCollectionSeconds.ToString( "0.#" ) + " seconds in " + ( PreviousFrameTimeTakenToCollectSeconds * 1000 ).ToString( "0.#" ) + " ms";
        }

        PreviousCollectionWasManuallyInvoked = m_garbageCollectionInvokedManually;
        m_garbageCollectionInvokedManually = false;

      }

      // Update the Current allocation total for the next frame
      CurrentTotalGCAllocation = newAllocation;
    }

    #endregion

    #region GCHeapInflation

    /// <summary>
    /// FD.1:FD_004 - The GarbageCollectionManager shall allow for a forced large allocation to inflate the heap.
    /// </summary>
    private static void PerformLargeAllocation( uint a_allocationMB )
    {
      if ( a_allocationMB == 0 )
      {
        return;
      }

      Debug.Log( "Making large allocation of: " + a_allocationMB + "mb in order to grow heap." );
      // a_allocationMB * 1024 arrays of 1024 bytes each. For example, 100 gives 102,400 arrays,
      // about 100 MB plus per-array overhead.
      object[] largeAllocation = new object[a_allocationMB * 1024];

      // inflate to k*MB
      for ( int i = 0; i < largeAllocation.Length; ++i )
      {
        largeAllocation[i] = new byte[1024];
      }

      // Clear reference 
      largeAllocation = null;
    }

    /// <summary>
    /// Integer division truncates, so 1,572,863 bytes gives 1.
    /// </summary>
    private long BytesToMBytes( long a_bytes )
    {
      return a_bytes / 1024 / 1024;
    }

    private long BytesToKBytes( long a_bytes )
    {
      return a_bytes / 1024;
    }

    #endregion

    #region IGlobalSingleton

    /// <summary>
    /// Does this SimpleMonoSingleton have a valid instance?
    /// </summary>
    public bool HasInstance
    {
      get { return Instance != null; }
    }

    #endregion
  }
}
