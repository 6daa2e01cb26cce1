/*
 * Builds the menu scene by creating the UIController first, giving each of its fields whose name
 * ends in "Screen" a new inactive child object, and then moving named children found directly
 * under the UIController onto those screens. Next it adds the managers and competitions and fills
 * their view objects' fields by reflection, starts looped menu music, and ties the cup list's
 * ScrollRect to a row of indicator dots. The order matters: the screen lookup only works once the
 * UIController exists, and the tournament views are moved only after TournamentsStorage has been
 * added.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene as the editor would hold it: the UI with its screens, the kept managers, the
/// competitions, the cup list, the menu music and the cup list's scroll dots.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Instance fields of any visibility, so private serialized fields can be reached and filled.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    public static void Build()
    {
        // Screens are inactive until shown, so the views under them wake only then.
        var ui = Scene.Add<UIController>("UIController", null, u =>
        {
            // Each matching field gets a child object with the field's own name, so the screen
            // lookup below can find it with Transform.Find.
            foreach (var field in typeof(UIController).GetFields(Fields).Where(f => f.Name.EndsWith("Screen")))
            {
                // The value stored is the GameObject itself, so SetValue needs fields of a type
                // that accepts a GameObject.
                field.SetValue(u, Child(field.Name, u.transform, false));
            }
            // One empty sprite per Country value, named after it and in enum order, so an array
            // index equals the enum's numeric value.
            Set(u, "_teamIcons", Enum.GetNames(typeof(Country)).Select(n => new Sprite { name = n }).ToArray());
            Set(u, "_cupIcons", Enum.GetNames(typeof(Tournament)).Select(n => new Sprite { name = n }).ToArray());
        });
        // Find looks at direct children by name, and a slash path goes deeper:
        // "_groupStageScreen/_groupStageMask" reaches the mask after the loop below has moved it.
        Func<string, Transform> screen = name => ui.transform.Find(name);
        foreach (var (child, parent) in new[] { ("_groupStageMask", "_groupStageScreen"), ("_startPlayOffButton", "_groupStageScreen"),
            ("_cupChangeTeamButton", "_groupStageScreen"), ("_leageChangeTeamButton", "_leageMainScreen"),
            ("_cupStatisticsView", "_loseScreen"), ("_loseTeamIcon", "_loseScreen"), ("_wonTeamName", "_wonScreen"),
            ("_wonTeamIcon", "_wonScreen"), ("_rewardHolder", "_wonScreen"), ("_resultCupIcon", "_wonScreen"),
            ("_secondPlaceTeamName", "_secondPlaceScreen"), ("_secondPlaceTeamIcon", "_secondPlaceScreen") })
        {
            // SetParent with false keeps the child's local position, rotation and scale rather
            // than its world placement.
            ui.transform.Find(child).SetParent(screen(parent), false);
        }
        screen("_groupStageScreen/_groupStageMask").gameObject.SetActive(false);
        Scene.Add<CurrencyView>("CurrencyView", screen("_storeScreen"));
        Scene.Add<Button>("FreeCoinsButton", screen("_storeScreen")).onClick.AddListener(() => UnityAds.Instance.ShowRewardedVideo(WatchAdReason.FreeCoins));

        Scene.Add<SoundManager>("SoundManager");
        Scene.Add<LevelLoader>("LevelLoader");
        Scene.Add<UnityAds>("UnityAds");
        Scene.Add<GameManager>("GameManager");
        Scene.Add<Cup>("Cup", null, c =>
        {
            // The CupView is a plain object built here, with its parts added under the group stage
            // screen and then handed to the Cup.
            var view = new CupView();
            Set(view, "_titleHolder", Scene.Add<Text>("_titleHolder", screen("_groupStageScreen")));
            Set(view, "_currentMatchView", Scene.Add<MatchView>("_currentMatchView", screen("_groupStageScreen")));
            Set(view, "_groupView", Scene.Add<GroupView>("_groupView", screen("_groupStageScreen"), g => Set(g, "_teamsInGroup", new TeamInGroupView[CupParameters.TeamsInGroup])));
            // Sized for the largest cup: 16 teams in the play-off.
            Set(view, "_playOffView", Scene.Add<PlayOffView>("_playOffView", screen("_playOffScreen"), p =>
            {
                // Each row holds half as many matches as the one before (8, 4, 2, 1).
                // Cup.GetPlayOffStageViews counts back from the final, so a cup with fewer stages
                // uses only the last rows.
                Set(p, "_firstPlayOffStageMatchViews", new MatchView[8]);
                Set(p, "_secondPlayOffStageMatchViews", new MatchView[4]);
                Set(p, "_quaterFinalMatchViews", new MatchView[2]);
                Set(p, "_finalMatchView", new MatchView[1]);
            }));
            // Scene.Add runs this setup before activating the object, so the Cup's Awake already
            // finds its view set.
            Set(c, "_cupView", view);
        });
        // A bracket row's loser masks are images, hidden until SetMask shows the loser's.
        foreach (var mask in screen("_playOffScreen").GetComponentsInChildren<Transform>(true).Where(t => t.name.EndsWith("MatchResultMask")))
        {
            // GetComponentsInChildren(true) also returns inactive children, so masks under the
            // inactive play-off screen are found too.
            mask.gameObject.AddComponent<Image>().sprite = new Sprite { name = "Mask" };
            mask.gameObject.SetActive(false);
        }
        Scene.Add<Leage>("Leage", null, l =>
        {
            var view = new LeageView();
            // The row template sits under an inactive holder: its clones show, it does not.
            Set(view, "_teamViewTemplate", Scene.Add<TeamInLeageTableView>("TeamRow", Child("Templates", screen("_leageMainScreen"), false).transform));
            // Unlike the template holder, the content parent is active, so rows placed under it
            // show once the screen is shown.
            Set(view, "_contentParent", Child("_contentParent", screen("_leageMainScreen"), true).transform);
            Set(view, "_matchDayNumberHolder", Scene.Add<Text>("_matchDayNumberHolder", screen("_leageMainScreen")));
            Set(view, "_currentMatchView", Scene.Add<MatchView>("_currentMatchView", screen("_leageMainScreen")));
            Set(view, "_matchResultView", Scene.Add<MatchView>("_matchResultView", screen("_leageMatchResultScreen")));
            Set(l, "_leageView", view);
        });
        Scene.Add<FriendlyMatch>("FriendlyMatch").transform.Find("_friendlyMatchView").SetParent(screen("_friendlyMatchScreen"), false);
        Scene.Add<EndlessMatch>("EndlessMatch");
        // Seven slots, matching the seven "_tournamentViews[i]" children that the loop below moves
        // into the ScrollRect.
        var storage = Scene.Add<TournamentsStorage>("TournamentsStorage", null, t => Set(t, "_tournamentViews", new TournamentView[7]));
        Scene.Add<CompetitionActivator>("CompetitionActivator");

        Scene.Add<AudioClipPlayer>("MenuMusic", null, p =>
        {
            // AudioClip.Create with 44100 × 120 samples per channel at 44100 Hz makes a stereo
            // clip that lasts 120 seconds.
            p.clip = AudioClip.Create("MenuMusic", 44100 * 120, 2, 44100, false);
            p.playOnAwake = true;
            p.playInBackground = true;
            p.loop = true;
        });

        // The cup list scrolls sideways; the dot of the scroll position lights.
        var scrollRect = Scene.Add<ScrollRect>("ScrollRect", screen("_cupSelectionScreen"));
        // This count has to match the seven view slots given to TournamentsStorage, or Find
        // returns null and the move fails.
        for (var i = 0; i < 7; i++)
        {
            storage.transform.Find("_tournamentViews[" + i + "]").SetParent(scrollRect.transform, false);
            // The locked panel is a padlock image, as in the editor.
            scrollRect.transform.Find("_tournamentViews[" + i + "]/_lockedPanel").gameObject.AddComponent<Image>().sprite = new Sprite { name = "Lock" };
        }
        var indicator = Scene.Add<ScrollBarIndicator>("ScrollBarIndicator", screen("_cupSelectionScreen"), s =>
        {
            Set(s, "_scrollRect", scrollRect);
            // Four dots, Dot0 to Dot3, each an Image with a "Dot" sprite and created under the
            // indicator itself.
            Set(s, "_indicatorStepHolders", Enumerable.Range(0, 4).Select(i => Scene.Add<Image>("Dot" + i, s.transform, d => d.sprite = new Sprite { name = "Dot" })).ToArray());
        });
        // Every scroll change recomputes the dots. The direct call after it lights one dot before
        // any scrolling happens.
        scrollRect.onValueChanged.AddListener(v => indicator.UpdateIndicators());
        indicator.UpdateIndicators();
    }

    private static GameObject Child(string name, Transform parent, bool active)
    {
        // The active state is set before parenting, so an inactive child stays inactive under an
        // active parent.
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    private static void Set(object target, string field, object value)
    {
        // GetType().GetField searches only the runtime type with these flags, so a private field
        // declared on a base class is not found; the null result then makes SetValue throw.
        target.GetType().GetField(field, Fields).SetValue(target, value);
    }
}
