// The race scenes ("0".."3", named by the maps' sceneid) and the tutorial scene "Guide": a closed
// round track whose rank waypoints and AI routes line up index for index, the start grid, and the
// race HUD, pause, results and tutorial panels. The cars go round clockwise seen from above, so
// the player keeps turning right.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Radius in metres of the circular track centred on the origin; positions, waypoint
        /// spacing and lane offsets below all derive from it.
        /// </summary>
        public const float TrackRadius = 120f;
        /// <summary>
        /// Sixteen waypoints split the circle into equal arcs of 2π·120/16, about 47.1 m, or 22.5
        /// degrees each.
        /// </summary>
        public const int Waypoints = 16;

        /// <summary>A point of the track at an arc length along it (negative: before the start line), lane metres outwards.</summary>
        static void OnTrack(Transform t, float arc, float lane)
        {
            // Arc length over radius gives the angle in radians, so 188.5 m of arc is π/2.
            float angle = arc / TrackRadius;
            // Sine on x and cosine on z put arc 0 at (0, 0, 120) and arc 188.5 at (120, 0, 0),
            // moving from +z towards +x, which is clockwise from above. Positive lane widens the
            // radius, so it points outwards.
            t.position = new Vector3(Mathf.Sin(angle), 0f, Mathf.Cos(angle)) * (TrackRadius + lane);
            // The yaw is the angle plus 90 degrees, which faces along the direction of growing
            // arc. At angle 0 the yaw is 90 and the car faces +x. At π/2 the yaw is 180 and it
            // faces -z, matching the tangent (cos, -sin).
            t.rotation = Quaternion.Euler(0f, angle * Mathf.Rad2Deg + 90f, 0f);
        }

        /// <summary>
        /// For example, i = 4 gives 4·2π·120/16 ≈ 188.5 m, a quarter lap; i = 16 would return to
        /// the start line.
        /// </summary>
        static float WaypointArc(int i) { return i * 2f * Mathf.PI * TrackRadius / Waypoints; }

        static void BuildRace()
        {
            var play = Go("GamePlay", null).AddComponent<GamePlay>();
            play.prefabsGo = Prefab(Go("GO", null));
            play.prefabsLAP2 = Prefab(Go("LAP2", null));
            play.prefabsLAP3 = Prefab(Go("LAP3", null));
            play.prefabsFINISH = Prefab(Go("FINISH", null));

            play.rankWay = Go("RankWaypoints", null).AddComponent<RankWaypointsContainer>();
            play.points = new AIWaypointsContainer[3];
            // Three AI routes share the rank waypoints' indices, so route point i and rank
            // waypoint i sit at the same arc.
            for (int r = 0; r < play.points.Length; r++) play.points[r] = Go("Route" + r, null).AddComponent<AIWaypointsContainer>();
            for (int i = 0; i < Waypoints; i++)
            {
                var wp = Go("wp" + i, play.rankWay.transform).transform;
                OnTrack(wp, WaypointArc(i), 0f);
                play.rankWay.waypoints.Add(wp);
                for (int r = 0; r < play.points.Length; r++)
                {
                    var point = Go("point" + i, play.points[r].transform).transform;
                    // (r - 1) * 4 puts route 0 four metres inside the centre line, route 1 on it
                    // and route 2 four metres outside.
                    OnTrack(point, WaypointArc(i), (r - 1) * 4f);
                    play.points[r].waypoints.Add(point);
                }
            }

            var level = Go("Level", null).AddComponent<Level>();
            level.startLap = 0;
            level.startRank = 0;
            // Waypoints - 1 is 15, the rank waypoint just before the start line at arc 0.
            level.currentRankWayPoint = Waypoints - 1;
            // Integer arithmetic gives 16 * 3 / 4 = 12, the waypoint three quarters of the way
            // round (270 degrees).
            level.showEndPos = Waypoints * 3 / 4;
            var start = Go("START", level.transform);
            // This start marker sits at arc 0 on the centre line, level with rank waypoint 0.
            OnTrack(Go("Font_GO", start.transform).transform, 0f, 0f);
            var grid = Go("StartPoint", level.transform);
            // The integer i / 2 pairs the slots into rows at arcs -10, -18, -26 and -34. Even
            // slots go 3 m inside and odd slots 3 m outside, so slot 5 lands at arc -26, lane +3.
            for (int i = 0; i < 8; i++) OnTrack(Go(i.ToString(), grid.transform).transform, -10f - 8f * (i / 2), i % 2 == 0 ? -3f : 3f);
            level.fireStartPos = Go("Fire", level.transform, false);
            play.currentLevel = level;

            var rcc = Go("RCC_Camera", null).AddComponent<RCC_Camera>();
            var cam = Go("Camera", rcc.transform);
            // The tag lets Camera.main resolve to this camera, which Program.Show prints.
            cam.tag = "MainCamera";
            rcc.cam = cam.AddComponent<Camera>();
            cam.AddComponent<RadialBlur>().enabled = false;
            Go("Skidmarks", null).AddComponent<RCC_Skidmarks>();
            var pools = Go("PoolManager", null).AddComponent<PoolManager>();
            pools.poolList = ScriptableObject.CreateInstance<ObjectPoolList>();
            // The pool names become PoolManager's dictionary keys in InitAllPool, so they must be
            // distinct and must match the names later passed to GetObject. InitAllPool still has
            // to run before either pool can be found.
            pools.poolList.PoolList = new System.Collections.Generic.List<ObjectPool>();
            foreach (var name in new[] { "Fire", "Contact Sparkles 1" })
            {
                var effect = Go(name, null);
                effect.AddComponent<ParticleSystem>();
                pools.poolList.PoolList.Add(new ObjectPool { name = name, prefab = Prefab(effect) });
            }
            Go("UIAnimation", null).AddComponent<UIAnimation>();

            var canvas = Canvas();
            var game = BuildGameView(canvas);
            var input = Go("InputSystem", null).AddComponent<InputSystem>();
            // The parents of btnSteerLeft and btnBrakeG are the aControll and gControll groups
            // made inside BuildGameView, so that call must come first.
            input.aControll = game.btnSteerLeft.transform.parent.gameObject;
            input.gControll = game.btnBrakeG.transform.parent.gameObject;
            BuildInfoView(canvas);
            BuildPauseView(canvas);
            BuildOverView(canvas);
            BuildGuideView(canvas);
            var mini = Add<MiniMap>("MiniMap", canvas);
            mini.gameObject.AddComponent<Image>();
            mini.map = Img("map", mini.transform);
            mini.Centre = Go("MiniMapCentre", null).transform;
            // The four track sprites match the four race scenes "0" to "3"; fs below holds one
            // value per sprite.
            mini.maps = Sprites("track0", "track1", "track2", "track3");
            mini.fs = new[] { 0.5f, 0.5f, 0.5f, 0.5f };
            mini.f = 0.5f;
            FillScene();
        }

        static GameView BuildGameView(Transform canvas)
        {
            var game = Panel<GameView>("GameView", canvas, false);
            var ui = game.UIGameObject.transform;
            foreach (var name in new[] { "btnPause", "btnCamera", "btnControll", "btnScreenShot" })
                typeof(GameView).GetField(name).SetValue(game, Btn(name, ui));
            var a = Ui("aControll", ui).transform;
            // The arrow layout doubles the brake, full and nitro buttons and adds both steering
            // buttons.
            foreach (var name in new[] { "btnSteerLeft", "btnSteerRight", "btnBrakeA1", "btnBrakeA2", "btnFullA1", "btnFullA2", "btnNosA1", "btnNosA2" })
                typeof(GameView).GetField(name).SetValue(game, Btn(name, a));
            var g = Ui("gControll", ui).transform;
            // The tilt layout has no steering buttons, since ControlType.G steers by tilting the
            // device.
            foreach (var name in new[] { "btnBrakeG", "btnFullG", "btnNosG" })
                typeof(GameView).GetField(name).SetValue(game, Btn(name, g));
            game.JieTu = BuildPhotoMode();
            return game;
        }

        /// <summary>The photo mode prefab: a free camera on a pivot, the joystick, the drag area and the roll wheel.</summary>
        static GameObject BuildPhotoMode()
        {
            var jieTu = Ui("JieTu", null).AddComponent<JieTu>();
            jieTu.btnContinue = Btn("btnContinue", jieTu.transform);
            jieTu.parent = Go("CameraPivot", jieTu.transform, false);
            var photo = Go("PhotoCamera", jieTu.parent.transform);
            photo.tag = "MainCamera";
            photo.AddComponent<Camera>();
            jieTu.move = photo.AddComponent<Move>();
            // Both the rotation sensitivity and the move speed of the free camera are set to 0.2.
            jieTu.move.sensitivityR = 0.2f;
            jieTu.move.moveSpeed = 0.2f;
            var stick = Add<TouchMove>("TouchMove", jieTu.transform);
            // Negative x and y place the joystick left of and below the photo mode's origin. The
            // roll wheel below mirrors it at (400, -200).
            stick.transform.localPosition = new Vector3(-400, -200, 0);
            var stickBase = Ui("JoystickBase", stick.transform, false);
            stick.moveJoys = Add<Joystick>("Joystick", stickBase.transform, false);
            stick.cameraMove = jieTu.move;
            var turn = Add<TouchRotate>("TouchRotate", jieTu.transform);
            turn.cameraMove = jieTu.move;
            var wheel = Add<SteeringWheel>("RollWheel", jieTu.transform);
            wheel.transform.localPosition = new Vector3(400, -200, 0);
            // The wheel uses its own transform as its centre point.
            wheel.centerPoint = wheel.transform;
            jieTu.move.steer = wheel;
            return Prefab(jieTu.gameObject);
        }

        static void BuildInfoView(Transform canvas)
        {
            var info = Panel<GameInfoView>("GameInfoView", canvas, true);
            var ui = info.UIGameObject.transform;
            info.imgFuel = Bar("imgFuel", ui);
            // Three nitro bars pair with the three nitro texts made on the next line.
            info.imgNostime = new[] { Bar("imgNostime0", ui), Bar("imgNostime1", ui), Bar("imgNostime2", ui) };
            info.txtNos = Many<Text>("txtNos", 3, ui);
            info.imgNixing = Img("imgNixing", ui, false);
            info.imgNixing.sprite = Sprite("wrongWay");
            foreach (var name in new[] { "txtCurrentSpeed", "txtRank", "txtCarsNum", "txtLap", "txtLapNum", "txtMinute", "txtSecond", "txtMilliSecond" })
                typeof(GameInfoView).GetField(name).SetValue(info, Txt(name, ui));
            info.txtNexteltminationTime = Txt("txtNexteltminationTime", Ui("EliminationTime", ui).transform);
            // The one-star notice goes under the HUD group, unlike the two notices below.
            info.txtOneStar = Add<Text>("txtOneStar", ui, false);
            // The out-of-time and knock-out notices sit beside the HUD, so they stay up when a race ends with them.
            info.txtPlayerOutTime = Add<Text>("txtPlayerOutTime", info.transform, false);
            info.txtOut = Add<Text>("txtOut", info.transform, false);
            // The cast requires this object's transform to be a RectTransform, or it throws
            // InvalidCastException.
            info.rankAniPos = (RectTransform)Ui("rankAniPos", ui).transform;
            info.smallIcon = Sprites("iconPlayer", "iconAI", "iconStart", "iconFinish");
            var rank = Add<RankAni>("rankAni", null);
            rank.img = rank.gameObject.AddComponent<Image>();
            // Eight rank sprites match the eight start grid slots in BuildRace, one per possible
            // place.
            rank.sps = Sprites("rank1", "rank2", "rank3", "rank4", "rank5", "rank6", "rank7", "rank8");
            info.rankAni = Prefab(rank.gameObject).GetComponent<RankAni>();
        }

        static void BuildPauseView(Transform canvas)
        {
            var pause = Panel<PauseView>("PauseView", canvas, false);
            var ui = pause.UIGameObject.transform;
            pause.imgPause = Img("imgPause", ui);
            var menu = pause.imgPause.transform;
            // All seven menu buttons go under imgPause, so they share its transform.
            foreach (var name in new[] { "btnResume", "btnMenu", "btnRestart", "btnGray", "btnArrow", "btnInCar", "btnOutCar" })
                typeof(PauseView).GetField(name).SetValue(pause, Btn(name, menu));
            // In-car and behind-car camera buttons sit side by side, 100 units either side of the
            // menu's centre.
            pause.btnInCar.transform.localPosition = new Vector3(-100, -100, 0);
            pause.btnOutCar.transform.localPosition = new Vector3(100, -100, 0);
            pause.imgNoSet1 = Img("imgNoSet1", menu);
            pause.imgNoSet1.sprite = Sprite("marker");
            pause.musicSlider = Add<Slider>("musicSlider", menu);
            pause.soundSlider = Add<Slider>("soundSlider", menu);
            pause.imgNos = Img("imgNos", ui, false);
            var offer = pause.imgNos.transform;
            // The free-nitro offer buttons and the three GoodMono slots below go under imgNos,
            // apart from the main menu.
            foreach (var name in new[] { "btnGetFreeNos", "btnGetFreeNosP", "btnNosResume" })
                typeof(PauseView).GetField(name).SetValue(pause, Btn(name, offer));
            pause.btnNos1 = Add<GoodMono>("btnNos1", offer);
            pause.btnNos2 = Add<GoodMono>("btnNos2", offer);
            pause.btnNos3 = Add<GoodMono>("btnNos3", offer);
            pause.pauseAni = Add<PauseAni>("pauseAni", ui, false);
            pause.pauseAni.img = pause.pauseAni.gameObject.AddComponent<Image>();
            // The countdown sprites are listed in the order count1, count2, count3.
            pause.pauseAni.daosu = Sprites("count1", "count2", "count3");
            pause.Load = Ui("Load", ui, false);
        }

        static void BuildOverView(Transform canvas)
        {
            var over = Panel<OverView>("OverView", canvas, false);
            var ui = over.UIGameObject.transform;
            // The message window is built on the canvas itself rather than inside the results
            // panel.
            over.messageWindow = Messages(canvas);
            over.Rate = Prefab(Ui("Rate", null));
            // The order is success, fail, successBanner, failBanner.
            over.successorfail = Sprites("success", "fail", "successBanner", "failBanner");
            over.ranksprites = Sprites("first", "second", "third");
            over.imgWinOrLose = Img("imgWinOrLose", ui, false);
            over.settleAni = Add<SettleAni>("settleAni", over.imgWinOrLose.transform);
            over.settleAni.img = over.settleAni.gameObject.AddComponent<Image>();
            over.moveAni = Add<MoveAni>("moveAni", over.imgWinOrLose.transform);
            over.moveAni.img = over.moveAni.gameObject.AddComponent<Image>();
            over.btnNext = Btn("btnNext", ui);
            // btnNext is deactivated right after it is made.
            over.btnNext.gameObject.SetActive(false);

            over.imgSettlement = Img("imgSettlement", ui, false);
            var panel = over.imgSettlement.transform;
            // GetField is case-sensitive, so txtTime and txttime set two different fields.
            foreach (var name in new[] { "txtRank", "txtTime", "txtFirstPass", "txtToatl", "txtRecord", "txtBestTime", "txttime" })
                typeof(OverView).GetField(name).SetValue(over, Txt(name, panel));
            over.stars = Many<Image>("star", 3, panel);
            foreach (var star in over.stars) star.sprite = Sprite("star");
            over.imgRank = Img("imgRank", panel);
            // The rank image gets its own SettleAni, which draws on that same image.
            var rankAni = over.imgRank.gameObject.AddComponent<SettleAni>();
            rankAni.img = over.imgRank;
            over.CarsInfoOverPos = (RectTransform)Ui("CarsInfoOverPos", panel).transform;
            over.overLapInfoPos = (RectTransform)Ui("overLapInfoPos", panel).transform;
            over.bottom = (RectTransform)Ui("bottom", panel).transform;
            // The three end-of-race buttons share the bottom strip.
            over.btnRunAgain = Btn("btnRunAgain", over.bottom);
            over.btnGetFreeCoins = Btn("btnGetFreeCoins", over.bottom);
            over.btnContinue = Btn("btnContinue", over.bottom);
            over.Prize = Ui("Prize", panel);
            over.txtFirstPassPrize = Txt("txtFirstPassPrize", Ui("FirstPassRow", over.Prize.transform).transform);
            var starRow = Ui("StarRow", over.Prize.transform).transform;
            // The star row holds two texts; each other prize row holds one.
            over.txtStarPrize = Txt("txtStarPrize", starRow);
            over.txtForStar = Txt("txtForStar", starRow);
            over.txtRecondPrize = Txt("txtRecondPrize", Ui("RecordRow", over.Prize.transform).transform);
            over.txtAllRecond = Txt("txtAllRecond", Ui("AllRow", over.Prize.transform).transform);

            var row = Add<OverRankInfo>("CarsInfoOver", null);
            row.img = row.gameObject.AddComponent<Image>();
            row.rank = Txt("rank", row.transform);
            row.playername = Txt("playername", row.transform);
            row.carname = Txt("carname", row.transform);
            row.time = Txt("time", row.transform);
            // The grade sprites run from C up to SSS, six in all.
            row.sp = Sprites("C", "B", "A", "S", "SS", "SSS");
            over.CarsInfoOver = Prefab(row.gameObject).GetComponent<OverRankInfo>();
            var lap = Add<OverLapInfo>("overLapInfo", null);
            lap.lap = Txt("lap", lap.transform);
            lap.time = Txt("time", lap.transform);
            lap.useNosAndCrash = Txt("useNosAndCrash", lap.transform);
            // The row and lap templates are each turned into a prefab and kept only through their
            // script component.
            over.overLapInfo = Prefab(lap.gameObject).GetComponent<OverLapInfo>();
        }

        static void BuildGuideView(Transform canvas)
        {
            var view = Panel<GuideView>("GuideView", canvas, false);
            var ui = view.UIGameObject.transform;
            view.imgSelectControll = Img("imgSelectControll", ui, false);
            // btnG and btnA share their letters with ControlType.G and ControlType.A, the tilt and
            // arrow control modes.
            view.btnG = Btn("btnG", view.imgSelectControll.transform);
            view.btnA = Btn("btnA", view.imgSelectControll.transform);
            view.imgHandRight = Img("imgHandRight", ui, false);
            view.imgHandLeft = Img("imgHandLeft", ui, false);
            view.txtDes = Txt("txtDes", Ui("DesBox", ui, false).transform);
        }
    }
}
