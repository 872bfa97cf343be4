/*
 * Tests the People step components and several level helper components through the harness's game
 * start, checking the visible effect of each. Each test opens the game and builds its objects
 * inside Engine.Build. It then either lets a People_T_Start trigger fire or calls Launch on a
 * People_T_Event, and uses wait commands between assertions. Steps on one object run as a chain in
 * the order they were added, so the order of the Step calls is part of each test's setup. Random
 * picks follow the seed that Open sets, which defaults to 1.
 */
using System.Collections.Generic;
using System.Linq;
using People;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StepChainTests : Harness {
    /// <summary>
    /// Adds the step to o before set runs, so set can already read other components that are on o.
    /// </summary>
    static T Step<T>(GameObject o, System.Action<T> set) where T : PeopleBase {
        var step = o.AddComponent<T>();
        set(step);
        return step;
    }

    /// <summary>
    /// Both timed steps use this as their color process, so a red channel near 0.5 means a step is
    /// about halfway through.
    /// </summary>
    static Gradient BlackToWhite() {
        return new Gradient { colorKeys = new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) } };
    }

    [Fact]
    public void A_chain_started_on_Start_runs_its_steps_in_order() {
        Open();
        GameObject lamp = null, gone = null;
        Engine.Build(() => {
            var o = Scenes.Go("Chain");
            lamp = Scenes.Go("Lamp", null, false);
            gone = Scenes.Go("Gone");
            o.AddComponent<People_T_Start>();
            // A random range of (1, 1) makes the delay exactly one second, and the 0.9 s and 1.1 s
            // marks fall on either side of it.
            Step<PeopleDelay>(o, s => s.randomRange = new Vector2(1, 1));
            Step<PeopleGameObject>(o, s => { s.enableState = true; s.targets = new List<GameObject> { lamp }; });
            var destroy = o.AddComponent<PeopleDestroy>();
            // PeopleDestroy's targets is written through Scenes.Field and SetValue rather than by
            // plain assignment.
            Scenes.Field(destroy, "targets").SetValue(destroy, new Object[] { gone });
        });
        Do("wait 0.9");
        Assert.False(lamp.activeSelf);
        Do("wait 0.2");
        Assert.True(lamp.activeSelf);
        // A destroyed Unity object compares equal to null, so this shows that PeopleDestroy ran
        // after the delay.
        Assert.True(gone == null);
    }

    [Fact]
    public void Instant_steps_act_on_their_targets_and_disabled_steps_are_left_out() {
        Open();
        GameObject o = null;
        var fired = 0;
        Engine.Build(() => {
            o = Scenes.Go("Chain");
            var mark = Scenes.Go("Mark");
            mark.transform.position = new Vector3(3, 4, 5);
            o.AddComponent<Animation>();
            o.AddComponent<Animator>();
            o.AddComponent<Rigidbody2D>();
            o.AddComponent<Text>();
            o.AddComponent<People_T_Event>();
            Step<PeopleAnimation>(o, s => {
                s.animations = new[] { o.GetComponent<Animation>() };
                // The first entry is a default OperStr, which the assertion below expects to
                // record an empty name before "wave".
                s.opers = new[] { new PeopleAnimation.OperStr(), new PeopleAnimation.OperStr { oper = PeopleAnimation.Oper.PlayByName, PlayByName = "wave" } };
            });
            Step<PeopleAnimator>(o, s => {
                s.animators = new[] { o.GetComponent<Animator>() };
                s.animatorParaTriggers = new[] { new PeopleAnimator.AnimatorParaTrigger { name = "go" } };
                s.animatorParaBools = new[] { new PeopleAnimator.AnimatorParaBool { name = "run", value = true } };
            });
            Step<PeopleForce2D>(o, s => { s.force = 2; s.targets = new List<Rigidbody2D> { o.GetComponent<Rigidbody2D>() }; });
            Step<PeopleObject>(o, s => s.targets = new List<Behaviour> { o.GetComponent<Text>() });
            // With z false, only x and y follow the mark, so the expected position keeps z at 0
            // instead of 5.
            Step<PeopleSetPos>(o, s => { s.targetPos = mark.transform; s.z = false; });
            // This disabled step would add 10; fired ending at 1 shows that the chain left it out
            // while the enabled step after it ran.
            Step<PeopleEvent>(o, s => { s.events.AddListener(() => fired += 10); s.enabled = false; });
            Step<PeopleEvent>(o, s => s.events.AddListener(() => fired++));
        });
        // Launch runs these instant steps at once, so the assertions need no wait.
        o.GetComponent<People_T_Event>().Launch();
        Assert.Equal(new[] { "", "wave" }, o.GetComponent<Animation>().played);
        Assert.Equal(new[] { "go" }, o.GetComponent<Animator>().triggers);
        Assert.True(o.GetComponent<Animator>().bools["run"]);
        Assert.Equal(2, o.GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(o.GetComponent<Text>().enabled);
        Assert.Equal(new Vector3(3, 4, 0).ToString(), o.transform.position.ToString());
        Assert.Equal(1, fired);
        // A copy gets the steps' values through the engine's serializer, as a saved scene does.
        var copy = Object.Instantiate(o);
        copy.GetComponent<People_T_Event>().Launch();
        // A single trigger on the copy's own Animator shows that the copied step targets the
        // copied Animator, not the original.
        Assert.Equal(new[] { "go" }, copy.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void Select_steps_keep_their_count() {
        Open();
        GameObject o = null;
        GameObject[] lamps = null;
        Text[] texts = null;
        Engine.Build(() => {
            o = Scenes.Go("Chain");
            lamps = Enumerable.Range(0, 4).Select(i => Scenes.Go("Lamp", null, false)).ToArray();
            texts = Enumerable.Range(0, 3).Select(i => o.AddComponent<Text>()).ToArray();
            o.AddComponent<People_T_Event>();
            // Picks two of the four inactive lamps to turn on.
            Step<PeopleGameObjectSelect>(o, s => { s.enableState = true; s.selectCount = 2; s.targets = lamps.ToList(); });
            // No selectCount is set here, and the assertion expects exactly one of the three Texts
            // to be switched off.
            Step<PeopleObjectSelect>(o, s => s.targets = texts.ToList<Behaviour>());
        });
        o.GetComponent<People_T_Event>().Launch();
        Assert.Equal(2, lamps.Count(q => q.activeSelf));
        Assert.Equal(1, texts.Count(q => !q.enabled));
    }

    [Fact]
    public void Timed_steps_spread_over_their_time_and_realTime_ignores_the_time_scale() {
        Open();
        // Scaled time stands still from here, so only realTime steps can make progress during the
        // waits.
        Time.timeScale = 0;
        GameObject o = null, done = null;
        Camera camera = null;
        Image image = null;
        Engine.Build(() => {
            o = Scenes.Go("Chain");
            done = Scenes.Go("Done", null, false);
            camera = Scenes.Go("Camera").AddComponent<Camera>();
            image = Scenes.Go("Image").AddComponent<Image>();
            o.AddComponent<People_T_Event>();
            Step<PeopleCamera>(o, s => { s.target = camera; s.realTime = s.controlColor = true; s.processColor = BlackToWhite(); });
            Step<PeopleImage>(o, s => { s.target = image; s.realTime = s.controlColor = true; s.processColor = BlackToWhite(); });
            Step<PeopleGameObject>(o, s => { s.enableState = true; s.targets = new List<GameObject> { done }; });
        });
        o.GetComponent<People_T_Event>().Launch();
        // The timings expect the camera step to take about one second and the image step to start
        // after it. At 0.5 s the camera is halfway, at 1.5 s it is black again and the image is
        // halfway, and at 2.1 s the image is white and Done has been turned on.
        Do("wait 0.5");
        // The third argument compares to one decimal place, which absorbs small error from
        // stepping frames.
        Assert.Equal(0.5f, camera.backgroundColor.r, 1);
        Do("wait 1");
        Assert.Equal(Color.black.ToString(), camera.backgroundColor.ToString());
        Assert.Equal(0.5f, image.color.r, 1);
        Do("wait 0.6");
        Assert.Equal(Color.white.ToString(), image.color.ToString());
        Assert.True(done.activeSelf);
    }

    [Fact]
    public void Process_steps_turn_objects_on_one_by_one_and_shuffle_positions() {
        Open();
        GameObject o = null;
        GameObject[] lamps = null;
        Transform[] places = null;
        Engine.Build(() => {
            o = Scenes.Go("Chain");
            lamps = new[] { Scenes.Go("Lamp", null, false), Scenes.Go("Lamp", null, false) };
            places = Enumerable.Range(0, 3).Select(i => Scenes.Go("Place").transform).ToArray();
            for (var i = 0; i < 3; i++) places[i].position = new Vector3(i, 0);
            o.AddComponent<People_T_Event>();
            // ProcessTime 1 over two lamps turns one on at launch and the second by 0.55 s, as the
            // asserts below check.
            Step<PeopleGameObjectProcess>(o, s => { s.enableState = true; s.ProcessTime = 1; s.targets = lamps.ToList(); });
            Step<PeopleTransformProcess>(o, s => { s.targets = places; s.StillTime = 1; s.RandomCount = 2; });
        });
        o.GetComponent<People_T_Event>().Launch();
        Assert.Equal(1, lamps.Count(q => q.activeSelf));
        Do("wait 0.55");
        Assert.Equal(2, lamps.Count(q => q.activeSelf));
        Do("wait 1.6");
        // The x values must still be 0, 1 and 2 in some order, because shuffling moves positions
        // among the places without losing any; rounding to three places absorbs float error.
        Assert.Equal(new float[] { 0, 1, 2 }, places.Select(p => (float)System.Math.Round(p.position.x, 3)).OrderBy(x => x));
    }
}

public class LevelHelperTests : Harness {
    [Fact]
    public void Helpers_delay_destroy_offset_and_pick() {
        Open();
        GameObject shown = null, doomed = null, runner = null;
        Text control = null;
        Behaviour[] group = null;
        Engine.Build(() => {
            shown = Scenes.Go("Shown", null, false);
            doomed = new GameObject("Doomed");
            var helpers = new GameObject("Helpers");
            var delay = helpers.AddComponent<HandleDelay>();
            delay.handleType = HandleDelay.HandleType.Active;
            delay.targets = new[] { shown };
            delay.Delay = 0.5f;
            var random = helpers.AddComponent<RandomDestroy>();
            random.delayRandom = new Vector2(0.2f, 0.4f);
            random.targets = new Object[] { doomed };
            group = Enumerable.Range(0, 3).Select(i => (Behaviour)helpers.AddComponent<Text>()).ToArray();
            helpers.AddComponent<GroupSelect>().targets = group;
            runner = new GameObject("Runner");
            control = runner.AddComponent<Text>();
            Scenes.Go("Body", runner).AddComponent<Rigidbody2D>();
            var player = runner.AddComponent<RandomPlayer>();
            player.one = Scenes.Go("One", null, true, 1, 0).transform;
            player.PosRandomOffset = new Vector2(1, 1);
            player.TimeEnableRandom = 0.5f;
            // Until its enable time has passed, the listed control stays off and, as asserted
            // below, the Rigidbody2D on the child Body is not simulated.
            player.controlsUntilTimein = new Behaviour[] { control };
        });
        // After a first short wait, GroupSelect has already made its choice, the controls are
        // held, and the runner sits within one unit of the origin on each axis.
        Do("wait 0.01");
        Assert.Equal(1, group.Count(b => b.enabled));
        Assert.False(control.enabled || runner.GetComponentInChildren<Rigidbody2D>().simulated);
        Assert.InRange(runner.transform.position.x, -1, 1);
        Assert.InRange(runner.transform.position.y, -1, 1);
        // By 0.61 s every timer has passed: 0.5 s for Shown, at most 0.4 s for Doomed, and 0.5 s
        // for the runner's controls.
        Do("wait 0.6");
        Assert.True(shown.activeSelf && doomed == null);
        Assert.True(control.enabled && runner.GetComponentInChildren<Rigidbody2D>().simulated);
    }

    [Fact]
    public void HandleDelay_with_random_delay_waits_within_its_range() {
        Open();
        GameObject target = null;
        Engine.Build(() => {
            target = new GameObject("Target");
            var delay = new GameObject("Delay").AddComponent<HandleDelay>();
            delay.targets = new[] { target };
            delay.Delay = 0.5f;
            delay.DelayWithRandom = true;
            // With DelayWithRandom on, the (2, 2) range replaces the fixed 0.5 s delay. The target
            // therefore outlives the 1.9 s wait and is gone by 2.1 s, destroyed by the default
            // handleType.
            delay.DalayRamdom = new Vector2(2, 2);
        });
        Do("wait 1.9");
        Assert.True(target != null);
        Do("wait 0.2");
        Assert.True(target == null);
    }
}
