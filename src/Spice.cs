/*
 * Places a spice on a map slot, runs its action tasks when applied, and animates it moving between
 * slots. Create instantiates it under a slot, gives it a new or saved instance id, starts loading
 * its model in the background, registers it in a static list and subscribes its event listeners.
 * Movement is driven from Update: MoveTo sets up a turn and then a move, and each frame runs
 * whichever phase is pending and then finishes. Apply runs the primary task and may topple the
 * model. It then fires two events in sequence, destroys a completed spice and calls the caller
 * back. A hide counter lets Hide and Show nest, and it is saved together with rotation and any
 * overridden rarity.
 */
using System.Collections;
using System.Collections.Generic;
using Fentera;
using ParadoxNotion;
using ParadoxNotion.Serialization;
using NodeCanvas.Framework;
using UnityEngine;
using Fentera.Data;

public class Spice : MonoBehaviour, ITaskSystem, ICardProcessorOwner, ISerializationCallbackReceiver, ITaskHolder, IAsset
{
	public enum Direction
	{
		Up,
		Left,
		Down,
		Right
	}

	public delegate void OnSpiceMoveHandler( Spice a_spice, MapLayoutSlot a_target );
	public delegate void RarityDelgate( CardRarity a_rarity );

	public enum StateType
	{
		Idle,
		Moving
	}

	[SerializeField] string m_id;
	[SerializeField, HideInInspector] string m_assetGuid;
	[SerializeField] ActionTask m_actionTask;
	[SerializeField, HideInInspector] string m_actionTaskString;
	[SerializeField] ActionTask m_secondaryActionTask;
	[SerializeField, HideInInspector] string m_secondaryActionTaskString;
	/// <summary>
	/// Reached through the blackboard property, which casts any assigned IBlackboard to this
	/// concrete type.
	/// </summary>
	[SerializeField] Blackboard _blackboard;

	[SerializeField] bool m_repeatable;
	[SerializeField] bool m_blocksPlayer;
	[SerializeField, AssetBundleLink(typeof(SpiceModel), "spicemodels", true)] string m_model;
	[SerializeField] bool m_toppleOnComplete;
	[SerializeField, Tooltip("Don't jump the spice up when the card it is sitting on is 'revealed'")]
	bool m_dontJumpOnFlip;
	[SerializeField] bool m_assetVisible;

	/// <summary>
	/// Not serialized. Create sets it to a new GUID or the saved one, and lookups and SpiceLink use
	/// it to find this exact placed spice.
	/// </summary>
	string m_instanceId;

	/// <summary>
	/// Set by Apply in scaled time; elapsedTime measures from it.
	/// </summary>
	float m_timeStarted;

	[Header("Spice Movement")]
	[SerializeField] float m_jumpHeight = 0.05f;
	[SerializeField] float m_moveDuration = 0.5f;
	[SerializeField] float m_faceDuration = 0.5f;
	[SerializeField] AnimationCurve m_movementCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	[SerializeField] AnimationCurve m_jumpCurve = new AnimationCurve( new Keyframe( 0, 0 ), new Keyframe( 0.5f, 1 ), new Keyframe( 1, 0 ) );

	/// <summary>
	/// Null when no turn is pending. Update chooses the movement phase from whether this and
	/// m_moveTime are null.
	/// </summary>
	float? m_faceTime;
	Quaternion m_faceFrom;
	Quaternion m_faceTo;

	Vector3 m_moveFrom;
	Vector3 m_moveTo;
	float? m_moveTime;

	/// <summary>
	/// Durations for the current move, forced to zero when there is no visible model or nothing to
	/// animate.
	/// </summary>
	float m_currentMoveDuration;
	float m_currentFaceDuration;
	MapLayoutSlot m_moveTarget;

	[SerializeField] float m_toppleForce = 2.0f;
	[SerializeField] float m_toppleDuration = 2.0f;

	[SerializeField] CardRarity m_defaultRarity = CardRarity.Common;

	[SerializeField] List< Fentera.EventListener > m_eventListeners = new List< Fentera.EventListener > ();

	CardProcessor m_cardProcessor = new CardProcessor();
	StateType m_state;

	float m_toppleTimer;
	bool m_complete;

	MapLayoutSlot m_slot;
	CardRarity m_rarity;
	SpiceModel m_spiceModel;

	/// <summary>
	/// Number of Hide calls not yet matched by Show; the model is active only while this is zero.
	/// </summary>
	int m_hideCounter;
		
	public string Id
	{
		get{ return m_id; }
		set{ m_id = value; }
	}

	public string InstanceId
	{
		get{ return m_instanceId; }
	}

	public ActionTask ActionTask
	{
		get{ return m_actionTask; }
		set{ m_actionTask = value; }
	}

	public ActionTask SecondaryActionTask
	{
		get{ return m_secondaryActionTask; }
		set{ m_secondaryActionTask = value; }
	}

	public OnSpiceMoveHandler OnSpiceMoved { get; set; }

	public bool Repeatable
	{
		get{ return m_repeatable; }
	}

	public bool BlocksPlayer
	{
		get{ return m_blocksPlayer; }
	}

	public bool Complete
	{
		get{ return m_complete; }
		set{ m_complete = value; }
	}

	public MapLayoutSlot Slot { get { return m_slot; } }
	public CardRarity Rarity { get { return m_rarity; } }
	public bool DontJumpOnFlip { get { return m_dontJumpOnFlip; } }
	public bool HasModel { get { return m_spiceModel != null && m_spiceModel.gameObject.activeInHierarchy; } }
	public MapLayoutSlot MoveTarget { get { return m_moveTarget; } }

	public SpiceLink This { get { return new SpiceLink( this ); } }

	/// <summary>
	/// Shared by every spice: Create adds to it and OnDestroy removes from it.
	/// </summary>
	static List<Spice> m_allSpiceInstances = new List<Spice>();

	/// <summary>
	/// Linear search; returns the first match, or null when no live spice has that id.
	/// </summary>
	public static Spice GetSpiceInstanceByInstanceId( string a_spiceInstanceId )
	{
		for ( int i = 0; i < m_allSpiceInstances.Count; ++i )
		{
			if ( m_allSpiceInstances[i].InstanceId == a_spiceInstanceId )
			{
				return m_allSpiceInstances[i];
			}
		}
		return null;
	}

	void OnEnable()
	{
		// Hands this object as owner to every task from Tasks each time the component is enabled.
		SendTaskOwnerDefaults();
	}

	void Awake()
	{
		// Instantiate runs Awake before Create continues, so a rarity that Load applies afterwards
		// overrides this default.
		m_rarity = m_defaultRarity;
	}

	void Start()
	{
		// Passes NONE as the previous rarity, so with a model present the effects are "none_stop"
		// and then, for the default Common, "common_start".
		UpdateRarityEffects( CardRarity.NONE );
	}

	void Update()
	{
		m_cardProcessor.Update();

		if ( m_state == StateType.Moving )
		{
			// The turn runs first and the move second. Each phase nulls its timer when done, and
			// once both are null the next frame completes the move.
			if ( m_faceTime != null ) UpdateMoveRotation();
			else if ( m_moveTime != null ) UpdateMovePosition();
			else OnMoveComplete();
		}
	}

	void OnDestroy()
	{
		m_allSpiceInstances.Remove( this );
	}

	/// <summary>
	/// Position is not stored because Create places the spice from its slot. The rotation is stored
	/// as raw quaternion components.
	/// </summary>
	public Fentera.Data.SpiceData Save()
	{
		Fentera.Data.SpiceData spiceData = new Fentera.Data.SpiceData();
		spiceData.Id = Id;
		spiceData.InstanceId = InstanceId;
		spiceData.LocalRotX = transform.localRotation.x;
		spiceData.LocalRotY = transform.localRotation.y;
		spiceData.LocalRotZ = transform.localRotation.z;
		spiceData.LocalRotW = transform.localRotation.w;

		// Rarity is written only when it differs from the default, so a default spice keeps
		// following the prefab's default.
		if( m_rarity != m_defaultRarity ) spiceData.OverrideRarity = (int)m_rarity;

		spiceData.HideCounter = m_hideCounter;

		return spiceData;
	}

	/// <summary>
	/// Called only from Create, before Spawn starts. A saved spice with no instance id receives a
	/// fresh GUID.
	/// </summary>
	void Load( Fentera.Data.SpiceData a_spiceData )
	{
		Quaternion localRot = new Quaternion(a_spiceData.LocalRotX, a_spiceData.LocalRotY, a_spiceData.LocalRotZ, a_spiceData.LocalRotW);

		m_instanceId = a_spiceData.InstanceId;
		
		if( string.IsNullOrEmpty( m_instanceId ) )
		{
			m_instanceId = System.Guid.NewGuid().ToString();
		}
		// Only values above NONE count as an override, so the unset field leaves the Awake default
		// in place.
		if( a_spiceData.OverrideRarity > (int)CardRarity.NONE ) 
		{
			SetRarity( (CardRarity)a_spiceData.OverrideRarity );
		}

		transform.localRotation = localRot;

		m_hideCounter = a_spiceData.HideCounter;
	}
	
	/// <summary>
	/// Coroutine that advances the asset request by hand, yielding each step, then instantiates the
	/// model as a child. If m_model is empty or the request is null, no model exists: HasModel
	/// stays false, moves snap instantly and Topple is skipped.
	/// </summary>
	IEnumerator Spawn( bool a_triggerSpawnEffects )
	{
		if ( !string.IsNullOrEmpty( m_model ) )
		{
			AssetBundleLoadAssetOperation request = AssetBundleManager.Instance.LoadAssetAsync<GameObject>( m_model );
			if ( request != null )
			{
				while ( request.MoveNext() )
				{
					yield return request.Current;
				}

				GameObject spiceModelObject = request.GetAsset<GameObject>();

				SpiceModel spiceModelPrefab = spiceModelObject.GetComponent< SpiceModel >();
				m_spiceModel = ObjectUtils.Instantiate( spiceModelPrefab, transform, true );
				// A spice loaded while hidden keeps its model inactive until the matching Show
				// calls.
				m_spiceModel.gameObject.SetActive( m_hideCounter == 0 );
				if( a_triggerSpawnEffects ) m_spiceModel.Spawn();
				// Passing the current rarity as the previous one triggers that rarity's stop
				// effect and then its start effect on the new model.
				UpdateRarityEffects(m_rarity);
			}
		}
	}
	
	/// <summary>
	/// Order matters: Load must run before Spawn reads the hide counter and rarity. The world
	/// position is asked of the slot only after the spice has been added to it.
	/// </summary>
	public static Spice Create( Spice a_prefab, MapLayoutSlot a_slot, Fentera.Data.SpiceData a_data = null )
	{
		Spice spice = Instantiate(a_prefab);
		spice.transform.parent = a_slot.transform;
		spice.transform.localPosition = Vector3.zero;
		spice.transform.localRotation = Quaternion.identity;
		spice.transform.localScale = Vector3.one;

		if( a_data == null ) 
		{
			spice.m_instanceId = System.Guid.NewGuid().ToString(); // do this first because load overrides it
		}
		else 
		{
			spice.Load( a_data );
		}

		// The spawn animation and effect play only for new spices, not for spices restored from
		// data.
		spice.StartCoroutine( spice.Spawn( a_data == null ) );

		a_slot.AddSpice( spice );
		spice.transform.position = a_slot.GetSpiceWorldPosition( spice );
		spice.m_slot = a_slot;

		m_allSpiceInstances.Add( spice );

		spice.SubscribeEventListeners();
		
		return spice;
	}

	/// <summary>
	/// Yaw about the world Y axis; for example, Right is +90 degrees. Any unlisted value falls back
	/// to identity.
	/// </summary>
	public static Quaternion GetRotation( Direction a_direction )
	{
		switch ( a_direction )
		{
		case Direction.Up:     return Quaternion.identity;
		case Direction.Left:   return Quaternion.Euler( 0, -90, 0 );
		case Direction.Down:   return Quaternion.Euler( 0, 180, 0 );
		case Direction.Right:  return Quaternion.Euler( 0, 90, 0 );
		}
		return Quaternion.identity;
	}
	
	/// <summary>
	/// Slot membership changes at once, while the transform follows over the next frames. A hidden
	/// target slot hides the spice through the slot as soon as it arrives.
	/// </summary>
	public void MoveTo( MapLayoutSlot a_target, Quaternion a_faceDirection )
	{
		bool hasModel = HasModel;

		m_moveTarget = a_target;

		m_slot.RemoveSpice( this );
		m_slot = a_target;
		m_slot.AddSpice( this );

		if( m_slot.Hidden )
		{
			m_slot.HideSpice( this );
		}

		m_faceFrom = transform.localRotation;
		m_faceTo = a_faceDirection;
		if(m_faceFrom != m_faceTo)
		{
			// Start time of the turn phase.
			m_faceTime = Game.RealTime;

			float headDuration = m_faceDuration;
			// Without a model the turn gets zero duration.
			if( !hasModel || m_faceFrom == m_faceTo )
			{
				headDuration = 0.0f;
			}
			m_currentFaceDuration = headDuration;
		}
		else
		{
			m_currentFaceDuration = 0.0f;
		}

		
		// When a turn runs, UpdateMoveRotation restarts this timer, so the move starts after the
		// turn.
		m_moveTime = Game.RealTime;
		m_moveFrom = transform.position;
		m_moveTo = m_slot.GetSpiceWorldPosition( this );

		float distance = Vector3.Distance( m_moveTo, m_moveFrom );
		float moveDuration = m_moveDuration;
		// For example, a distance of 0.005 is within 0.01, so the duration is zero and the spice
		// snaps to the target on the first move frame.
		if( !hasModel || distance <= 0.01f )
		{
			moveDuration = 0.0f;
		}
		m_currentMoveDuration = moveDuration;

		m_state = StateType.Moving;

		if( hasModel )
		{
			m_spiceModel.TriggerEffect( "spice_move_start" );
		}
	}

	void UpdateMovePosition()
	{
		float t = 1.0f;
		if( m_currentMoveDuration > 0 )
		{
			// t is the fraction of the duration elapsed. The jump curve peaks at 1 halfway, so
			// with a height of 0.05 the spice is 0.05 above the path at t = 0.5.
			t = (Game.RealTime - m_moveTime.Value) / m_currentMoveDuration;

			transform.position = Vector3.Lerp( m_moveFrom, m_moveTo, m_movementCurve.Evaluate(t) );
			transform.position += Vector3.up * (m_jumpHeight * m_jumpCurve.Evaluate( t ));
		}

		// With zero duration t stays 1, so the spice lands on the target immediately.
		if(t >= 1.0f)
		{
			transform.position = m_moveTo;
			m_moveTime = null;
		}
	}

	void UpdateMoveRotation()
	{
		float t = (Game.RealTime - m_faceTime.Value) / m_currentFaceDuration;
		// Quaternion.Slerp clamps t to 0..1, so an overshoot lands exactly on m_faceTo.
		transform.localRotation = Quaternion.Slerp( m_faceFrom, m_faceTo, t );

		if(t >= 1.0f)
		{
			m_faceTime = null;
			m_moveTime = Game.RealTime;
		}
	}

	/// <summary>
	/// The target slot and the OnSpiceMoved handler both receive the target before it is cleared.
	/// </summary>
	void OnMoveComplete()
	{
		m_state = StateType.Idle;

		if( HasModel )
		{
			m_spiceModel.TriggerEffect( "spice_move_complete" );
		}

		if( m_moveTarget != null )
		{
			m_moveTarget.OnSpiceArrived( this );
		}
		if( OnSpiceMoved != null )
		{
			OnSpiceMoved( this, m_moveTarget );
		}
		m_moveTarget = null;
	}

	public void Apply( System.Action a_callback )
	{
		// The cheat marks the spice complete and skips its task entirely.
		if( DebugMenu_Cheats.SkipSpices )
		{
			Complete = true;
			OnApplyComplete( true, a_callback );
		}
		else
		{
			// Non-repeatable spices are marked complete before the task runs, so OnApplyComplete
			// sees the flag. Repeatable ones are neither toppled nor destroyed here.
			if ( !Repeatable )
			{
				Complete = true;
			}
			
			m_timeStarted = Time.time;
			
			if ( m_actionTask != null )
			{
				m_actionTask.ExecuteAction( agent, blackboard, nestedBlackboards, (bool s) => { OnApplyComplete( s,  a_callback ); } );
			}
			else
			{
				OnApplyComplete( true,  a_callback );
			}
		}
	}

	void OnApplyComplete( bool a_success, System.Action a_callback )
	{
		if( Complete && m_toppleOnComplete )
		{
			// The spice is knocked away from the player counter's position.
			Topple( Map.Instance.PlayerCounter.transform, a_callback );
		}
		else
		{
			EndApply( a_callback );
		}
	}

	/// <summary>
	/// Makes the model's rigidbody dynamic and applies a horizontal impulse away from a_from, at
	/// the "force" attach node if one exists. Example: a_from at (0,1,0) and body at (1,0,0) give
	/// (1,-1,0); y is zeroed and the vector normalized to (1,0,0), for an impulse of 2 by default.
	/// </summary>
	public void Topple( Transform a_from, System.Action a_callback )
	{
		if( HasModel )
		{
			Rigidbody body = m_spiceModel.Model.GetComponent< Rigidbody >();
			body.isKinematic = false;

			Vector3 forcePos = body.transform.position;
			Transform forceNode = m_spiceModel.Model.FindAttachNode( "force" );
			if( forceNode != null )
			{
				forcePos = forceNode.position;
			}

			Vector3 forceDir = (body.transform.position - a_from.position);
			forceDir.y = 0;
			forceDir.Normalize();

			body.AddForceAtPosition( forceDir * m_toppleForce, forcePos, ForceMode.Impulse );

			StartCoroutine( WaitForTopple( a_callback ) );
		}
		else
		{
			EndApply( a_callback );
		}
	}

	IEnumerator WaitForTopple( System.Action a_callback )
	{
		// Waits in scaled time before finishing.
		yield return new WaitForSeconds( m_toppleDuration );
		EndApply( a_callback );
	}

	/// <summary>
	/// Chains two events. The simple event fires only when the card event's handlers call back, and
	/// completion runs only after the simple event calls back.
	/// </summary>
	private void EndApply(System.Action a_callback)
	{
		EventManager.Trigger<CardEventOnSpiceApplied>( Agent.Make( this ), ( Agent a ) => 
			{
				EndApply_SimpleEvent( a_callback );
			} );
	}

	private void EndApply_SimpleEvent( System.Action a_callback )
	{
		EventManager.Trigger<SimpleEventOnSpiceApplied>( Agent.Make( this ), (Agent a) =>
			{
				EndApply_Complete( a_callback );
			} );
	}

	private void EndApply_Complete(System.Action a_callback)
	{
		if ( Complete )
		{
			// Unity defers removing the game object to the end of the frame, so the callback below
			// still runs on a live object.
			Destroy( "spice_complete" );
		}

		if ( a_callback != null )
		{
			a_callback();
		}
	}

	/// <summary>
	/// The string parameter separates this from Object.Destroy, which the last line calls. A null
	/// or empty effect skips the effect. Removal from the static list happens in OnDestroy.
	/// </summary>
	public void Destroy( string a_effect = "spice_destroyed" )
	{
		UnsubscribeEventListeners();
		m_slot.RemoveSpice( this );
		if( HasModel && !string.IsNullOrEmpty( a_effect ) )
		{
			m_spiceModel.TriggerEffect( a_effect );
		}
		Destroy( gameObject );
	}

	public void InitBB()
	{
		blackboard = GetComponent<Blackboard>();
		// Reuses an existing Blackboard component and adds one only when none exists.
		if ( blackboard == null )
		{
			blackboard = gameObject.AddComponent<Blackboard>();
		}
	}

	public void SetRarity( CardRarity a_rarity )
	{
		// Effects fire only when the rarity actually changes.
		if( m_rarity != a_rarity )
		{
			CardRarity lastRarity = m_rarity;
			m_rarity = a_rarity;
			UpdateRarityEffects( lastRarity );
		}
	}

	void UpdateRarityEffects( CardRarity a_lastRarity )
	{
		if ( HasModel )
		{
			// Effect names come from the lowercased enum names; changing from NONE to Common
			// triggers "none_stop" and then "common_start".
			m_spiceModel.TriggerEffect( a_lastRarity.ToString().ToLower() + "_stop" );
			m_spiceModel.TriggerEffect( m_rarity.ToString().ToLower() + "_start" );
		}
	}

	public void SubscribeEventListeners()
	{
		foreach( Fentera.EventListener eventListener in m_eventListeners )
		{
			// Each listener is initialized before it is subscribed.
			eventListener.Init();
			EventManager.Instance.Subscribe( eventListener );
		}
	}

	public void UnsubscribeEventListeners()
	{
		foreach( Fentera.EventListener eventListener in m_eventListeners )
		{
			EventManager.Unsubscribe( eventListener );
		}
	}
	
	public void Show()
	{
		// Extra Show calls at zero are ignored, so the counter never goes negative. For example,
		// Hide, Hide, Show leaves it at 1 and the model still hidden.
		if( m_hideCounter > 0 )
		{
			--m_hideCounter;
			if( m_hideCounter == 0 && m_spiceModel != null )
			{
				m_spiceModel.gameObject.SetActive( true );
			}
		}
	}

	public void Hide()
	{
		// Only the first Hide deactivates the model. If the model hasn't loaded yet, Spawn reads
		// the counter instead.
		if( m_hideCounter == 0 && m_spiceModel != null )
		{
			m_spiceModel.gameObject.SetActive( false );
		}
		++m_hideCounter;
	}

	public void ExecuteSecondaryAction( System.Action a_callback )
	{
		if ( m_secondaryActionTask != null )
		{
			// The task's result is ignored; secondary actions never complete, topple or destroy
			// the spice.
			m_secondaryActionTask.ExecuteAction( agent, blackboard, nestedBlackboards, (bool s) => { OnSecondaryActionComplete( a_callback ); } );
		}
		else
		{
			OnSecondaryActionComplete( a_callback );
		}
	}

	void OnSecondaryActionComplete( System.Action a_callback )
	{
		if ( a_callback != null )
		{
			a_callback();
		}
	}

	public void OnBeforeSerialize(){}

	public void OnAfterDeserialize(){
		
		// With the serializer's runtime optimisations on and a positive GetInstanceID, the task
		// fields are left as Unity deserialized them.
		if (JSONSerializer.RuntimeOptimisations && GetInstanceID() > 0 ) return;
		
		// An empty string leaves the corresponding task unchanged.
		if ( !string.IsNullOrEmpty(m_actionTaskString) )
			m_actionTask = JSONSerializer.Deserialize<ActionTask>(m_actionTaskString);

		if ( !string.IsNullOrEmpty(m_secondaryActionTaskString) )
			m_secondaryActionTask = JSONSerializer.Deserialize<ActionTask>(m_secondaryActionTaskString);
	}		
	
	#region Task System Implementation

	/// <summary>
	/// Builds a new Agent for this component on every access.
	/// </summary>
	public Agent agent { get {return Agent.Make(this);} }

	/// <summary>
	/// Assigning the same reference does nothing. Any other value is cast to Blackboard, and a
	/// different IBlackboard type throws InvalidCastException.
	/// </summary>
	public IBlackboard blackboard { get { return _blackboard; } set { if ( ReferenceEquals( _blackboard, value) == false ) { _blackboard = (Blackboard)value; } } }

	public List<IBlackboard> nestedBlackboards{ get {return null;} }

	/// <summary>
	/// Seconds of scaled time since the last Apply.
	/// </summary>
	public float elapsedTime { get { return Time.time - m_timeStarted; } }

	public Object baseObject { get { return this; } }

	public void SendTaskOwnerDefaults() 
	{
		foreach ( Task task in Tasks )
		{
			task.SetOwnerSystem(this);
		}
	}

	public void SendEvent( EventData eventData )
	{
		// Delivers OnCustomEvent to every component on this game object; a null event is ignored.
		if (eventData != null && !agent.IsNull){
            agent.gameObject.SendMessage("OnCustomEvent", eventData, SendMessageOptions.DontRequireReceiver);
        }
	}

	public CardProcessor CardProcessor { get { return m_cardProcessor; } }

	/// <summary>
	/// Lazily yields the primary task and the tasks Task.GetTasks finds under it, then the same for
	/// the secondary task, skipping null ones.
	/// </summary>
	public IEnumerable<Task> Tasks 
	{ 
		get 
		{ 
			if( m_actionTask != null )
			{
				yield return m_actionTask;
				
				foreach( Task task in Task.GetTasks( m_actionTask ) )
				{
					yield return task;
				}
			}

			if( m_secondaryActionTask != null )
			{
				yield return m_secondaryActionTask;
				
				foreach( Task task in Task.GetTasks( m_secondaryActionTask ) )
				{
					yield return task;
				}
			}
			
		} 
	}
	
	
	#endregion

	#region IAsset Implement
	/// <summary>
	/// The same value as Id.
	/// </summary>
	public string AssetId { get { return m_id; } }

	public string AssetGuid { get { return m_assetGuid; } }
	#endregion
}
