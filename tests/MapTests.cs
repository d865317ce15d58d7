/*
 * Builds a small game scene in the constructor and then drives the map through host frames and
 * simulated input in each xUnit fact. The scene holds managers, a player, card and spice templates
 * parked under an inactive Assets object, and a table whose map layout template is a 3 by 2 grid
 * with three wall places. DealDungeon enters the map state, runs 120 frames and stores the dealt
 * layout in m_layout. Most facts call DealDungeon first, because the Slot and Wall helpers read
 * m_layout. Run executes a NodeCanvas action task against the shared blackboard and hands back the
 * success it reported, or null while it is still running.
 */
using System.Collections.Generic;
using System.Linq;
using Fentera.Data;
using InControl;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;
using static VectorAssert;

public class MapTests
{
    /// <summary>
    /// Inactive parent under which Prefab places every template object (cards, spice, model,
    /// layout).
    /// </summary>
    private readonly GameObject m_assets;
    private readonly Map m_map;
    private readonly Game m_game;
    private readonly Blackboard m_blackboard;
    private readonly Spice m_spicePrefab;
    private readonly CardContainer m_chances;
    private readonly WheelOfFortune m_wheel;
    /// <summary>
    /// Null until DealDungeon assigns it; Slot, and through it Wall, dereference it.
    /// </summary>
    private MapLayout m_layout;

    public MapTests()
    {
        Host.Reset();
        Scene.FreshDataPath();
        // A fixed seed of 1 makes any draw from UnityEngine.Random repeat from run to run.
        UnityEngine.Random.InitState(1);
        // FreeRoam and FirstChallengeRun are static, so the constructor sets them for every fact;
        // the first fact turns FreeRoam on before it ends.
        DebugMenu_Cheats.FreeRoam = false;
        m_assets = new GameObject("Assets");
        m_assets.SetActive(false);
        Scene.AddManagers(typeof(UIInputManager), typeof(EventManager), typeof(Voice), typeof(MusicManager), typeof(CardTableLoader), typeof(PoolManager));
        Scene.AddProfile();
        Player player = new GameObject("Player").AddComponent<Player>();
        player.Health.Set(10f, null, null);
        m_blackboard = new GameObject("Graph").AddComponent<Blackboard>();
        // The map menu is injected into the private field, so the first fact can find
        // MenuManager.Instance.MapMenu on the stack after the deal.
        Scene.Build("MenuManager", a_object => Host.Set(a_object.AddComponent<MenuManager>(), "m_mapMenu", Scene.AddMenu("MapMenu")));
        m_chances = Container("Chances");
        // The wheel lives on a card container, and that same container is handed to the deck
        // manager as its wheel spin container.
        m_wheel = Container("Wheel").gameObject.AddComponent<WheelOfFortune>();
        Scene.Build("Decks", a_object =>
        {
            DeckManager decks = a_object.AddComponent<DeckManager>();
            Host.Set(decks, "m_offscreenContainer", Container("Offscreen"));
            Host.Set(decks, "m_discardContainer", Container("Discard"));
            Host.Set(decks, "m_mapDeck", Container("MapDeck"));
            Host.Set(decks, "m_wheelSpinContainer", m_wheel.GetComponent<CardContainer>());
        });
        // The ids "Cave" and "Gain" must match the CardData ids in the layout template and the
        // GetCardById lookups in the chance fact.
        Card cave = Prefab("Cave").AddComponent<EncounterCard>();
        Host.Set(cave, "m_id", "Cave");
        cave.gameObject.AddComponent<UISelectable>();
        Card gain = Prefab("Gain").AddComponent<Card>();
        Host.Set(gain, "m_id", "Gain");
        Scene.Build("Cards", a_object => Host.Set(a_object.AddComponent<CardManager>(), "m_cards", new List<Card> { cave, gain }));
        // The spice template refers to this model by the name "TotemModel", which the bundle
        // manager resolves from its asset list. The Rigidbody is what the topple fact inspects.
        GameObject model = Prefab("TotemModel");
        model.AddComponent<SpiceModel>();
        Host.Set(model.GetComponent<SpiceModel>(), "m_model", model.AddComponent<Model>());
        model.AddComponent<Rigidbody>();
        Scene.Build("Bundles", a_object => Host.Set(a_object.AddComponent<AssetBundleManager>(), "m_assets", new List<Object> { model }));
        m_spicePrefab = Prefab("Totem").AddComponent<Spice>();
        Host.Set(m_spicePrefab, "m_id", "Totem");
        Host.Set(m_spicePrefab, "m_model", "TotemModel");
        Host.Set(m_spicePrefab, "m_faceDuration", 0.2f);
        Scene.Build("Assets", a_object => Host.Set(a_object.AddComponent<AssetManager>(), "m_spices", new List<Spice> { m_spicePrefab }));
        // The table's map layout template is the grid from LayoutPrefab; dealing a dungeon builds
        // m_map.MapLayout from it.
        Scene.Build("Table", a_object => Host.Set(a_object.AddComponent<CardTableManager>(), "m_mapLayoutPrefab", LayoutPrefab()));
        // The selectable group, counter and path finder are set on the map object itself, so the
        // path fact can fetch the finder with GetComponent.
        m_map = Scene.Build("Map", a_object =>
        {
            Map map = a_object.AddComponent<Map>();
            Host.Set(map, "m_selectableGroup", a_object.AddComponent<UISelectableGroup>());
            Host.Set(map, "m_playerCounter", new GameObject("Counter").AddComponent<PlayerCounter>());
            Host.Set(map, "m_pathFinder", a_object.AddComponent<SimplePathFinder>());
        }).GetComponent<Map>();
        Scene.Build("UI2D", a_object => Host.Set(a_object.AddComponent<UI2D>(), "m_revealMapLayoutSlots", a_object.AddComponent<RevealMapLayoutSlots>()));
        Scene.AddCardCamera();
        Scene.AddUI3D();
        m_game = new GameObject("Game").AddComponent<Game>();
        // The map state is built as a child of the Game object, which is where the skip fact finds
        // it with GetComponentInChildren.
        Scene.Build("GameState_Map", a_object =>
        {
            GameState_Map state = a_object.AddComponent<GameState_Map>();
            Host.Set(state, "m_skipSelectable", a_object.AddComponent<UISelectable>());
            Host.Set(state, "m_skipSelectableGroup", a_object.AddComponent<UISelectableGroup>());
            // The skip selectable is the only member of the skip group, so a press during the deal
            // lands on it.
            a_object.GetComponent<UISelectableGroup>().Add(a_object.GetComponent<UISelectable>());
        }, m_game.transform);
        GameState_Map.FirstChallengeRun = false;
    }

    private GameObject Prefab(string a_name)
    {
        GameObject prefab = new GameObject(a_name);
        prefab.transform.parent = m_assets.transform;
        return prefab;
    }

    /// <summary>
    /// A deal duration of 0 lets cards dealt into these containers arrive with no wait.
    /// </summary>
    private static CardContainer Container(string a_name)
    {
        return Scene.Build(a_name, a_object => Host.Set(a_object.AddComponent<CardContainer>(), "m_dealDuration", 0f)).GetComponent<CardContainer>();
    }

    /// <summary>
    /// A 3 by 2 grid, entered at (0, 0), with a cave on every other slot.
    /// </summary>
    private MapLayout LayoutPrefab()
    {
        GameObject layout = Prefab("Layout");
        layout.AddComponent<MapLayout>();
        // Slot i sits at column i % 3 and row i / 3; for example i = 4 gives grid (1, 1) and local
        // position (1, 0, 1).
        for (int i = 0; i < 6; ++i)
        {
            GameObject slotObject = new GameObject("Slot" + i);
            slotObject.transform.parent = layout.transform;
            slotObject.transform.localPosition = new Vector3(i % 3, 0f, i / 3);
            slotObject.AddComponent<UISelectable>();
            MapLayoutSlot slot = slotObject.AddComponent<MapLayoutSlot>();
            Host.Set(slot, "m_simplePathNode", slotObject.AddComponent<SimplePathNode>());
            Host.Set(slot, "m_model", slotObject.AddComponent<Model>());
            // Child "0" is the slot's node zero, 0.3 in front on z. The second-spice fact relies
            // on it: slot (2, 1) at (2, 0, 1) plus this offset gives (2, 0, 1.3).
            Scene.Build("0", a_node => a_node.transform.localPosition = new Vector3(0f, 0f, 0.3f), slotObject.transform);
            Host.Set(slot, "m_dealDuration", 0.1f);
            slot.GridPosition = new Vector2(i % 3, i / 3);
            // Only slot 0 is the entry; it gets no card, while slots 1 to 5 each get a Cave. That
            // is why the facts count 5 encounter cards.
            slot.PrefillData = new MapSlotData { AllowedCategories = 1, Entry = i == 0 };
            if (i > 0)
            {
                slot.PrefillData.CardData.Add(new CardData { Id = "Cave" });
            }
        }
        // Indices 0-1, 1-2 and 2-5 are the grid pairs (0,0)-(1,0), (1,0)-(2,0) and (2,0)-(2,1).
        // They are the only pairs the facts pass to Wall. The facts expect these places not to
        // block until AddMapWallTask gives them a type.
        AddWall(layout.transform, 0, 1);
        AddWall(layout.transform, 1, 2);
        AddWall(layout.transform, 2, 5);
        return layout.GetComponent<MapLayout>();
    }

    private static void AddWall(Transform a_layout, int a_first, int a_second)
    {
        MapLayoutMapWall wall = new GameObject("Wall").AddComponent<MapLayoutMapWall>();
        wall.transform.parent = a_layout;
        // The indices follow the order in which the loop added the slots, since walls are only
        // added after every slot exists.
        MapLayoutSlot[] slots = a_layout.GetComponentsInChildren<MapLayoutSlot>(true);
        Host.Set(wall, "m_first", slots[a_first]);
        Host.Set(wall, "m_second", slots[a_second]);
    }

    /// <summary>
    /// Single throws when no slot, or more than one slot, reports IsAt for that grid position.
    /// </summary>
    private MapLayoutSlot Slot(int a_x, int a_y)
    {
        return m_layout.Slots.Single(a_slot => a_slot.IsAt(new Vector2(a_x, a_y)));
    }

    /// <summary>
    /// Adds a wall of the type between the slots, the default wall with no type.
    /// </summary>
    private void Wall(int a_x, int a_y, int a_x2, int a_y2, string a_type = "stone")
    {
        AddMapWallTask task = new AddMapWallTask();
        // Passing null leaves the task's wall type unset, which gives the default wall.
        if (a_type != null)
        {
            task.m_mapWallType.value = new MapWallLink { Id = a_type };
        }
        // GetWallBetween only finds the three wall places made by AddWall.
        task.m_mapWallLocation.value = m_layout.GetWallBetween(Slot(a_x, a_y), Slot(a_x2, a_y2));
        // The task must report success before ExecuteAction returns.
        Assert.True(Run(task));
    }

    /// <summary>
    /// The result stays null if the task has not called back when ExecuteAction returns; the reveal
    /// fact relies on this and then runs frames. Agent.Make wraps a_agent, for example a SpiceLink,
    /// as the task's agent.
    /// </summary>
    private bool? Run(ActionTask a_task, object a_agent = null)
    {
        bool? result = null;
        a_task.ExecuteAction(Agent.Make(a_agent), m_blackboard, null, a_success => result = a_success);
        return result;
    }

    /// <summary>
    /// Enters the map state and runs until the new dungeon is dealt.
    /// </summary>
    private void DealDungeon()
    {
        m_game.SetActiveGameState<GameState_Map>();
        // 120 frames are enough for every deal wait, since all five cards are on the table
        // afterwards.
        Host.Run(120);
        m_layout = m_map.MapLayout;
    }

    [Fact]
    public void ANewDungeonIsDealtAndTheCounterMovesOnlyToANeighbourWithNoWallBetween()
    {
        DealDungeon();
        // Five cards means every slot except the empty entry holds an encounter.
        Assert.Equal(5, m_layout.Slots.Count(a_slot => a_slot.TopCard is EncounterCard));
        Assert.Same(m_layout.Entry, m_map.PlayerCounter.CurrentSlot);
        Assert.True(MenuManager.Instance.StackContains(MenuManager.Instance.MapMenu));
        Assert.Same(CardCamera.Instance.MapCamera, CardCamera.Instance.TopCamera);
        // A typeless wall between (0,0) and (1,0) is enough to make (1,0) unreachable from the
        // entry.
        Wall(0, 0, 1, 0, null);
        Assert.False(Slot(1, 0).CanMoveTo);

        // The entry starts hovered, so the first press selects it without any D-pad move.
        Scene.Press(InputControlType.Action1);
        Assert.Same(m_layout.Entry, m_map.LastSelectedSlot);
        UISelection.TryHover(Slot(0, 1).Selectable);
        Scene.Press(InputControlType.Action1);
        Assert.Same(Slot(0, 1), m_map.LastSelectedSlot);
        // A right step from (0,1) hovers (1,1), and pressing there is expected to leave the
        // counter on (1,1).
        Scene.Press(InputControlType.DPadRight);
        Scene.Press(InputControlType.Action1);
        Assert.Same(Slot(1, 1), m_map.PlayerCounter.CurrentSlot);
        AssertClose(Slot(1, 1).transform.position, m_map.PlayerCounter.transform.position);
        // From (1,1), (0,0) is only diagonal, not a neighbour, so it cannot be moved to. With
        // FreeRoam on, the diagonal (2,0) becomes allowed.
        Assert.False(Slot(0, 0).CanMoveTo);
        DebugMenu_Cheats.FreeRoam = true;
        Assert.True(Slot(2, 0).CanMoveTo);

        // Entering the map state again is expected to keep the counter where it was rather than
        // dealing a fresh dungeon.
        m_game.SetActiveGameState<GameState_Map>();
        Assert.Same(Slot(1, 1), m_map.PlayerCounter.CurrentSlot);
        Assert.Same(CardTableManager.Instance.MapMusic, MusicManager.Instance.Current);
    }

    [Fact]
    public void TheSkipButtonTakesTheSelectionDuringTheDealAndCutsItsWaitsShort()
    {
        m_game.SetActiveGameState<GameState_Map>();
        // After 2 frames the deal is under way; pressing then hits the skip selectable. Ten more
        // frames then finish all five cards, compared with 120 frames when nobody skips.
        Host.Run(2);
        Scene.Press(InputControlType.Action1);
        Host.Run(10);
        Assert.Equal(5, m_map.MapLayout.Slots.Count(a_slot => a_slot.TopCard != null));
        Assert.True(m_game.GetComponentInChildren<GameState_Map>().Skip);
    }

    [Fact]
    public void PathsGoAroundWallsTakeTheLaterNeighbourOnATieAndReportADeadEnd()
    {
        DealDungeon();
        SimplePathFinder finder = m_map.GetComponent<SimplePathFinder>();
        // Both (1,0) and (0,1) give a 2-step path to (1,1); the fact pins the tie to the route
        // through (1,0).
        SimplePath tie = finder.FindPath(Slot(0, 0).SimplePathNode, Slot(1, 1).SimplePathNode);
        Assert.Same(Slot(1, 0).SimplePathNode, tie.Nodes[1]);

        Wall(0, 0, 1, 0);
        SimplePath around = finder.FindPath(Slot(0, 0).SimplePathNode, Slot(2, 0).SimplePathNode);
        Assert.True(around.Successful);
        // With (0,0)-(1,0) walled, the route is (0,0), (0,1), (1,1), (2,1), (2,0), which is 4
        // steps.
        Assert.Equal(4, around.Distance);
        Spice.Create(m_spicePrefab, Slot(0, 1));
        // A spice on (0,1) blocks the only way around the wall when AvoidSpices is set, so no path
        // is found.
        Assert.False(finder.FindPath(Slot(0, 0).SimplePathNode, Slot(2, 0).SimplePathNode, new SimplePath.PathRules { AvoidSpices = true }).Successful);
    }

    [Fact]
    public void ASlotHidesAndShowsNestedAndItsSaveLoadsBack()
    {
        DealDungeon();
        MapLayoutSlot slot = Slot(1, 0);
        List<bool> events = new List<bool>();
        slot.OnSlotVisibilityChangeEvent = events.Add;
        // Hides nest: after two SetHide calls, one SetShow still leaves the slot hidden.
        // UpdateVisibility returns true only when the visible state changed, so the event log
        // holds just one hide and one show.
        slot.SetHide();
        slot.SetHide();
        Assert.True(slot.UpdateVisibility(true));
        slot.SetShow();
        Assert.True(slot.Hidden);
        Assert.False(slot.CanMoveTo);

        // The save is taken while the slot is hidden. Loading it later brings the hidden state
        // back, so UpdateVisibility then reports no change.
        MapSlotData data = slot.SaveMapSlotData();
        Assert.Equal("Cave", data.CardData.Single().Id);
        slot.SetShow();
        Assert.True(slot.UpdateVisibility(true));
        Assert.Equal(new[] { true, false }, events);
        slot.LoadMapSlotData(data);
        Assert.True(slot.Hidden);
        Assert.False(slot.UpdateVisibility(true));

        MapSlotDataWrapper wrapper = ScriptableObject.CreateInstance<MapSlotDataWrapper>();
        // Editing Entry through the wrapper and calling Save writes back into the same data
        // object, and the saved card data comes out as EncounterCardData. An empty data object
        // saves back with no cards.
        wrapper.Load(data);
        wrapper.Entry = true;
        wrapper.Save();
        Assert.True(data.Entry);
        Assert.IsType<EncounterCardData>(data.CardData.Single());
        MapSlotData empty = new MapSlotData();
        wrapper.Load(empty);
        wrapper.Save();
        Assert.Empty(empty.CardData);
    }

    [Fact]
    public void ASpiceTurnsToEachNewFacingAsItMoves()
    {
        DealDungeon();
        Spice spice = Spice.Create(m_spicePrefab, Slot(1, 0));
        // One frame lets the spice load its model by name before it moves.
        Host.Frame();
        Assert.True(spice.HasModel);

        spice.MoveTo(Slot(1, 1), Quaternion.identity);
        // Each move gets 90 frames to finish both the travel and the turn to the new facing.
        Host.Run(90);
        Assert.Same(spice, Slot(1, 1).Spices.Single());
        spice.MoveTo(Slot(2, 1), Spice.GetRotation(Spice.Direction.Right));
        Host.Run(90);

        Assert.True(spice.transform.localRotation == Spice.GetRotation(Spice.Direction.Right));
        AssertClose(Slot(2, 1).GetSpiceWorldPosition(spice), spice.transform.position);
    }

    [Fact]
    public void ASecondSpiceOnASlotWithOnlyNodeZeroSitsOnThatNode()
    {
        DealDungeon();
        Spice.Create(m_spicePrefab, Slot(2, 1));
        AssertClose(new Vector3(2f, 0f, 1.3f), Spice.Create(m_spicePrefab, Slot(2, 1)).transform.position);
    }

    [Fact]
    public void AnAppliedSpiceRunsItsActionTopplesAndIsDestroyedAndItsLinkThenResolvesToNull()
    {
        DealDungeon();
        // These fields are set on the template before Create, so the new spice carries them. The
        // action string names AddWheelNudgeTask, which is why one wheel nudge shows up afterwards.
        Host.Set(m_spicePrefab, "m_toppleOnComplete", true);
        Host.Set(m_spicePrefab, "m_actionTaskString", "{\"$type\":\"AddWheelNudgeTask, Game\"}");
        MapLayoutSlot slot = Slot(1, 0);
        Spice spice = Spice.Create(m_spicePrefab, slot);
        SpiceLink link = spice.This;
        Host.Frame();
        bool? allowMove = null;

        // The callback stores whether movement may go on; it is only expected to be true once the
        // 121 frames have passed.
        slot.ApplySpices(slot.GetSpices(), a_allow => allowMove = a_allow, null);
        Assert.Equal(1, m_wheel.NudgesLeft);
        Rigidbody body = spice.GetComponentInChildren<Rigidbody>();
        Assert.False(body.isKinematic);
        // A single impulse is expected on the body that ApplySpices made non-kinematic.
        Assert.Single(body.Impulses);
        Host.Run(121);

        Assert.True(allowMove);
        Assert.Empty(slot.Spices);
        Assert.True(spice == null);
        // After destruction the saved link no longer resolves to the spice.
        Assert.Null(link.Resolve());
    }

    [Fact]
    public void RevealMapRevealsTheCandidatesThatPassItsPathCheckAndConditionUpToItsCount()
    {
        DealDungeon();
        // These two walls close off both neighbours of (2,0), namely (1,0) and (2,1). The path
        // check therefore drops it, and 4 of the 5 caves are revealed.
        Wall(1, 0, 2, 0);
        Wall(2, 0, 2, 1);
        RevealMapTask task = new RevealMapTask();
        task.m_moveCamera.value = false;
        task.m_checkPath.value = true;
        task.m_all.value = true;
        task.m_bbRevealedCards.value = new List<CardLink>();
        // Revealing takes frames, so the task has not reported back yet.
        Assert.Null(Run(task));
        Host.Run(200);
        Assert.Equal(4, task.m_bbRevealedCards.value.Count);
        Assert.False(((EncounterCard)Slot(2, 0).TopCard).Revealed);

        // Without the path check, the walled-off (2,0) is revealed as well.
        task.m_checkPath.value = false;
        Run(task);
        Host.Run(60);
        Assert.True(((EncounterCard)Slot(2, 0).TopCard).Revealed);
        ((EncounterCard)Slot(2, 0).TopCard).Revealed = false;
        ((EncounterCard)Slot(1, 1).TopCard).Revealed = false;
        ((EncounterCard)Slot(2, 1).TopCard).Revealed = false;
        // Three cards are hidden again, then only one is revealed. The row condition keeps slots
        // sharing y = 1 with (0, 1), and the fact expects (1,1) to be chosen.
        task.m_all.value = false;
        task.m_numCards.value = 1;
        task.m_sort.value = true;
        task.m_condition = new ConditionTaskMapLayoutSlot { m_test = ConditionTaskMapLayoutSlot.Test.Row };
        ((ConditionTaskMapLayoutSlot)task.m_condition).m_position.value = new Vector2(0f, 1f);
        Run(task);
        Host.Run(60);
        Assert.True(((EncounterCard)Slot(1, 1).TopCard).Revealed);
        Assert.False(((EncounterCard)Slot(2, 0).TopCard).Revealed);
    }

    [Fact]
    public void ChanceWheelAndRarityTasksChangeWhatTheyName()
    {
        DealDungeon();
        ChanceCardTask chance = new ChanceCardTask { m_chanceCards = new List<CardLink> { new CardLink(CardManager.Instance.GetCardById("Gain")) } };
        chance.m_container.value = m_chances;
        AddChanceCardTask add = new AddChanceCardTask();
        add.m_chanceTypeDescriptors.Add(new ChanceCardTask.ChanceTypeDescriptor { Count = 2 });
        // The bb list starts with a Cave already created in m_chances; a count of 2 then adds two
        // Gain cards, giving Cave, Gain, Gain.
        add.m_bbCards.value = new List<CardLink> { new CardLink(Card.Create(CardManager.Instance.GetCardById("Cave"), m_chances)) };
        chance.m_action = add;
        Assert.True(Run(chance));
        Assert.Equal(new[] { "Cave", "Gain", "Gain" }, m_chances.Cards.Select(a_card => a_card.name));
        // RunningTask is cleared once the chance task has completed.
        Assert.Null(ChanceCardTask.RunningTask);

        AddWheelNudgeTask nudge = new AddWheelNudgeTask();
        nudge.m_amount.value = 2;
        Assert.True(Run(nudge));
        Assert.Equal(2, m_wheel.NudgesLeft);

        Spice spice = Spice.Create(m_spicePrefab, Slot(1, 0));
        SetSpiceRarityTask rarity = new SetSpiceRarityTask();
        rarity.m_rarity.value = CardRarity.Platinum;
        // The spice's link is passed as the task's agent; the rarity is expected both on the spice
        // and in its save as OverrideRarity.
        Assert.True(Run(rarity, spice.This));
        Assert.Equal(CardRarity.Platinum, spice.Rarity);
        Assert.Equal(CardRarity.Platinum, (CardRarity)spice.Save().OverrideRarity);
    }

    [Fact]
    public void TheCombatCameraPathIsPickedByTheSlotsGridXAndEndsOnTheSlot()
    {
        DealDungeon();
        HermiteSpline[] splines = new HermiteSpline[3];
        // Spline i starts at (i * 10, 5, 0), so choosing by grid x sends slot (2,0) to the spline
        // starting at (20, 5, 0).
        for (int i = 0; i < 3; ++i)
        {
            splines[i] = new GameObject("Spline" + i).AddComponent<HermiteSpline>();
            Transform[] nodes = { new GameObject().transform, new GameObject().transform };
            nodes[0].position = new Vector3(i * 10f, 5f, 0f);
            Host.Set(splines[i], "m_nodes", nodes);
        }
        EnterCombatCameraInterpolator path = Scene.Build("Path", a_object => Host.Set(a_object.AddComponent<EnterCombatCameraInterpolator>(), "m_splines", splines)).GetComponent<EnterCombatCameraInterpolator>();

        path.Play(m_layout, Slot(2, 0));
        AssertClose(new Vector3(20f, 5f, 0f), path.transform.position);
        Host.Run(60);
        // Midway the camera is expected between the start height 5 and the slot, and it ends on
        // the slot.
        Assert.InRange(path.transform.position.y, 0.1f, 4.9f);
        Host.Run(200);
        AssertClose(Slot(2, 0).transform.position, path.transform.position);
    }
}
