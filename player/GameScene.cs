using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene as the editor would hold it. The ball's spot is the origin, the goal 20 m ahead
/// (+z) and 2.5 m to the left, its goalkeeper in the middle, the wall of three 9.15 m ahead covering
/// the line to the goal's middle. The camera behind the ball looks at it, so the ball rests in the
/// middle of the screen, (540, 960): a straight swipe up from there passes the wall on its right and
/// goes in 2.5 m right of a still goalkeeper.
/// </summary>
public static class GameScene
{
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    private const int GroundLayer = 8;
    private const float BallRadius = 0.11f;

    public static void Build()
    {
        Scene.Add<BoxCollider>("Ground", null, g =>
        {
            g.gameObject.layer = GroundLayer;
            g.center = new Vector3(0, -0.5f, 0);
            g.size = new Vector3(100, 1, 100);
        });
        var ball = Scene.Add<Ball>("Ball", null, b =>
        {
            b.tag = "Ball";
            b.transform.position = new Vector3(0, BallRadius, 0);
            b.gameObject.AddComponent<SphereCollider>().radius = BallRadius;
            b.gameObject.AddComponent<SoundOnCollision>().clips = new[] { Sound("BallHit", 0.3f, false) };
        });
        var camera = Scene.Add<Camera>("Main Camera", null, c =>
        {
            c.tag = "MainCamera";
            c.transform.position = new Vector3(0, 2.5f, -7);
            c.transform.LookAt(ball.transform);
            c.gameObject.AddComponent<SmoothLookAt>().target = ball.transform;
        });

        // The goal: its line's middle, three poles, the net behind, the goalkeeper before it.
        var goal = Scene.Add<GoalDetermine>("Goal", null, g => g.transform.position = new Vector3(-2.5f, 0, 20));
        Box<Pole>("LeftPole", goal.transform, new Vector3(-3.72f, 1.22f, 0), new Vector3(0.12f, 2.44f, 0.6f), p => p._myPole = Area.LeftPole);
        Box<Pole>("RightPole", goal.transform, new Vector3(3.72f, 1.22f, 0), new Vector3(0.12f, 2.44f, 0.6f), p => p._myPole = Area.RightPole);
        Box<Pole>("CrossBar", goal.transform, new Vector3(0, 2.5f, 0), new Vector3(7.56f, 0.12f, 0.6f), p => p._myPole = Area.CrossBar);
        Box<BoxCollider>("Net", goal.transform, new Vector3(0, 1.3f, 1.5f), new Vector3(8, 2.6f, 0.6f), n => n.tag = "Net");
        Box<GoalKeeper>("GoalKeeper", goal.transform, new Vector3(0, 0, -0.5f), new Vector3(1, 1.9f, 0.6f), k => k.gameObject.AddComponent<GoalKeeperLevel>());

        var wall = Scene.Add<Wall>("Wall", null, w => w.transform.position = new Vector3(-1.2f, 0, 9.15f));
        for (var i = -1; i <= 1; i++)
        {
            Box<SoccerPlayer>("WallPlayer" + (i + 2), wall.transform, new Vector3(0.6f * i, 0, 0), new Vector3(0.6f, 1.8f, 0.6f), p =>
            {
                p.tag = "Wall";
                Player(p, SoccerPlayerRole.Walling, "WallStateMachine", new SoccerPlayerInWallIdleMachine());
                Set(p, "_hasCollider", true);
            });
        }

        Scene.Add<Kicker>("Kicker", null, k =>
        {
            Set(k, "_transform", k.transform);
            Set(k, "_kickAnimationTrigger", "Kick");
        });
        Scene.Add<SoccerPlayer>("KickingPlayer", null, p => Player(p, SoccerPlayerRole.Kicking, null, null));
        foreach (var x in new[] { -6f, 5f })
        {
            Scene.Add<SoccerPlayer>("MovingPlayer", null, p =>
            {
                p.transform.position = new Vector3(x, 0, 12);
                Player(p, SoccerPlayerRole.Moving, "MoveStateMachine", new SoccerPlayerInFieldStateMachine());
            });
        }
        Scene.Add<Runner>("Runner", null, r =>
        {
            r.transform.position = new Vector3(8, 0, 4);
            Set(r, "_transform", r.transform);
            Set(r, "_runAnimationTriggers", new[] { "Run" });
            Set(r, "_runAnimationDelay", 0.5f);
        });
        Scene.Add<AudioScenario>("Crowd", null, a =>
        {
            a.audioPlayers = new[] { Sound("CrowdAmbience", 60, true), Sound("CrowdChant", 8, false) };
            a.delaysFromStart = new[] { 0f, 5f };
            a.loopAfter = 60;
            a.playOnAwake = true;
        });

        var swipeVisualizer = Scene.Add<SwipeVisualizer>("SwipeVisualizer", null, v => Set(v, "_mainCamera", camera));
        Action<StrikeController> strikeController = s =>
        {
            s.strikeLength = 0.1f;
            s.minSwipeSpeed = 0.25f;
            s.maxSwipeSpeed = 1.5f;
            s.minForceMultiplier = 0.5f;
            s.strikeForce = new Vector2(1400, 100);
            s.verticalForce = 400;
            s.maxSpinForce = 5;
            s.controllerLayer = 1 << GroundLayer;
            s.goal = goal.transform;
            s.ball = ball;
            Set(s, "_swipeVisualizer", swipeVisualizer);
        };
        Scene.Add("StrikeController", null, strikeController);
        // The computer's controller is disabled: it takes no touches, while its AIStrike still runs.
        var ai = Scene.Add<AIStrikeController>("AIStrikeController", null, s =>
        {
            strikeController(s);
            s.maxSpinForce = 2;
            s.enabled = false;
        });
        var aiParameters = Get(ai, "_aiStrikeParameters");
        Set(aiParameters, "AllowableTopPoint", 0.17f);
        Set(aiParameters, "AllowableLeftPoint", 0.2f);
        Set(aiParameters, "AllowableRightPoint", 0.2f);

        Scene.Add<Shoot>("Shoot");
        Scene.Add<AudioManager>("AudioManager", null, m => Set(m, "_clips", new[] { AudioClip.Create(SOUND_NAME.Ball_Hit_Bar.ToString(), 22050, 1, 44100, false) }));
        Scene.Add<StadiumFlags>("StadiumFlags");
        BuildMatchLogic(ai);

        // Kicker, players, goalkeeper and flags dress their third (or first) material.
        foreach (var renderer in UnityEngine.Object.FindObjectsOfType<Renderer>())
        {
            renderer.materials = new[] { new Material("Skin"), new Material("Hair"), new Material("Uniform") };
        }
    }

    /// <summary>
    /// The match logic with its views: the shot rows, the pause button on the control canvas,
    /// continue and quit on the menu canvas, and the result screen holding its texts and buttons.
    /// </summary>
    private static void BuildMatchLogic(AIStrikeController ai)
    {
        var logic = Scene.Add<MatchLogic>("MatchLogic", null, m => Set(m, "_aiStrikeController", ai));
        var view = (InMatchView)Get(logic, "_inMatchView");
        var viewHolder = logic.transform.Find("_inMatchView");
        foreach (var row in new[] { "_userTeamShots", "_aiTeamShots" })
        {
            Set(view, row, Enumerable.Range(0, MatchLogic.TurnsPerMatch).Select(i => Scene.Add<Image>(row + "[" + i + "]", viewHolder)).ToArray());
        }
        Button("PauseButton", view.ControlCanvas.transform, () => GameManager.Instance.PauseMatch());
        Button("ContinueButton", view.MenuCanvas.transform, () => GameManager.Instance.ContinueMatch());
        Button("QuitButton", view.MenuCanvas.transform, () => GameManager.Instance.QuitMatch());

        var resultHolder = logic.transform.Find("_inMatchResultView");
        var resultScreen = resultHolder.Find("_resultScreen");
        foreach (var child in Enumerable.Range(0, resultHolder.childCount).Select(resultHolder.GetChild).Where(c => c != resultScreen).ToList())
        {
            child.SetParent(resultScreen, false);
        }
        resultScreen.Find("_victoryButton").gameObject.AddComponent<Button>().onClick.AddListener(logic.CompleteMatch);
        resultScreen.Find("_loseAndDrawButton").gameObject.AddComponent<Button>().onClick.AddListener(logic.CompleteMatch);
        // Only a result other than a win shows the lose and draw button (InMatchResultView.SetContinueButton).
        resultScreen.Find("_loseAndDrawButton").gameObject.SetActive(false);
        Button("WatchAdButton", resultScreen.Find("_adPanel"), () => UnityAds.Instance.ShowRewardedVideo(WatchAdReason.GetExtraLive));
    }

    /// <summary>
    /// An object with a box collider: standing on the ground (y 0) its box rises from its feet.
    /// </summary>
    private static T Box<T>(string name, Transform parent, Vector3 position, Vector3 size, Action<T> setup) where T : Component
    {
        return Scene.Add<T>(name, parent, c =>
        {
            c.transform.localPosition = position;
            var box = c.GetComponent<BoxCollider>() ?? c.gameObject.AddComponent<BoxCollider>();
            box.size = size;
            box.center = new Vector3(0, position.y > 0 ? 0 : size.y / 2, 0);
            setup(c);
        });
    }

    /// <summary>
    /// A soccer player of its role, with the state machine (if any) registered on its animator
    /// under the trigger that its state sets.
    /// </summary>
    private static void Player(SoccerPlayer player, SoccerPlayerRole role, string trigger, StateMachineBehaviour stateMachine)
    {
        Set(player, "_soccerPlayerRole", role);
        Set(player, "_soccerPlayerTransform", player.transform);
        if (stateMachine != null)
        {
            Host.AddStateMachine(player.GetComponent<Animator>(), trigger, stateMachine);
        }
    }

    private static AudioClipPlayer Sound(string name, float seconds, bool inBackground)
    {
        return Scene.Add<AudioClipPlayer>(name, null, p =>
        {
            p.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
            p.playInBackground = inBackground;
            p.loop = inBackground;
        });
    }

    private static void Button(string name, Transform parent, UnityEngine.Events.UnityAction action)
    {
        Scene.Add<Button>(name, parent).onClick.AddListener(action);
    }

    private static FieldInfo Field(Type type, string name)
    {
        return type.GetField(name, Fields) ?? Field(type.BaseType, name);
    }

    private static object Get(object target, string field)
    {
        return Field(target.GetType(), field).GetValue(target);
    }

    private static void Set(object target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
    }
}
