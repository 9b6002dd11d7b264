// The scenes, built in code as the host's stand-in for Unity's scene files. Each builder makes the
// smallest set of objects the scripts of its scene need and sets by hand only what the code depends
// on by value (array lengths, prefabs, references between objects, names, tags, the track's
// waypoints and start points, numbers); Placeholders fills the rest. Art is blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        public static bool IsTest;

        /// <summary>The race scenes are named by the maps' sceneid.</summary>
        public const int RaceScenes = 4;
        /// <summary>
        /// Seven names, so the Garage builds seven player prefabs and seven AI prefabs, and car i
        /// is tinted with the hue i/7.
        /// </summary>
        static readonly string[] CarNames = { "Falcon", "Viper", "Storm", "Blaze", "Phantom", "Thunder", "Vortex" };
        /// <summary>
        /// Each entry becomes the name of an empty AudioClip in the SoundManager's clip list;
        /// entries under voice/ keep the folder prefix as part of the clip name.
        /// </summary>
        static readonly string[] Sounds =
        {
            "BGM0", "click", "open", "wrong", "car", "unlock", "upgrade", "paint", "start", "confirm", "reward", "smallnos", "bignos",
            "eat", "timeout", "fail", "go1", "go4", "voice/voice_yeah", "voice/voice_wow", "voice/voice_hey", "voice/voice_ola",
            "voice/voice_uoh", "voice/voice_yaho", "voice/perfect", "voice/voice_yahaho", "voice/gogogo",
        };

        /// <summary>
        /// Registers each scene's builder under a name and a build index, so the engine can find
        /// the builder for a scene by either.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Garage", 0, BuildGarage);
            Engine.RegisterScene("Loading", 1, BuildLoading);
            // With RaceScenes at 4, the race scenes are named "0" to "3" and take indices 2 to 5,
            // so a race scene's index is always its name plus 2.
            for (int i = 0; i < RaceScenes; i++) Engine.RegisterScene(i.ToString(), 2 + i, BuildRace);
            // Guide takes the first index after the race scenes (6 with four races) and is built
            // by the same builder as the races.
            Engine.RegisterScene("Guide", 2 + RaceScenes, BuildRace);
        }

        // ------------------------------------------------------------------ helpers
        static GameObject Go(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            // SetParent with worldPositionStays false keeps the new object's identity local
            // position, rotation and scale relative to the parent, instead of adjusting them to
            // hold a world pose.
            if (parent != null) go.transform.SetParent(parent, false);
            // The active flag is set after parenting, so an object made inactive here stays
            // inactive under any parent.
            go.SetActive(active);
            return go;
        }
        static GameObject Ui(string name, Transform parent, bool active = true)
        {
            // Same steps as Go, but the object is created with a RectTransform, which the UI
            // components added to it need.
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }
        static T Add<T>(string name, Transform parent, bool active = true) where T : Component
        {
            // Every component made this way gets its own new UI object named `name`, so two calls
            // never share an object.
            return Ui(name, parent, active).AddComponent<T>();
        }
        static Text Txt(string name, Transform parent) { return Add<Text>(name, parent); }
        static Button Btn(string name, Transform parent) { return Add<Button>(name, parent); }
        static Image Img(string name, Transform parent, bool active = true) { return Add<Image>(name, parent, active); }
        /// <summary>A filled image: a bar or gauge, shown by `show` as a percentage.</summary>
        static Image Bar(string name, Transform parent, bool active = true)
        {
            var image = Img(name, parent, active);
            image.type = Image.Type.Filled;
            return image;
        }
        /// <summary>
        /// A sprite carries only its name, with no texture.
        /// </summary>
        static Sprite Sprite(string name) { return new Sprite { name = name }; }
        static Sprite[] Sprites(params string[] names) { return Array.ConvertAll(names, Sprite); }
        /// <summary>A bright colour round the hue circle (0..1).</summary>
        static Color Hue(float h)
        {
            // Each channel is a triangle over h*6, clamped to 0..1. For example, h = 0 gives
            // (1,0,0), h = 1/3 gives (0,1,0), and h = 0.5 makes h*6 = 3, so r = |0|-1 is clamped
            // to 0, g = 2-|1| = 1 and b = 2-|-1| = 1, which is cyan.
            float r = Mathf.Clamp01(Mathf.Abs(h * 6f - 3f) - 1f), g = Mathf.Clamp01(2f - Mathf.Abs(h * 6f - 2f)), b = Mathf.Clamp01(2f - Mathf.Abs(h * 6f - 4f));
            return new Color(r, g, b);
        }
        static T[] Many<T>(string prefix, int count, Transform parent) where T : Component
        {
            var list = new T[count];
            // Children are named prefix plus index, such as star0, star1 and star2 for a count of
            // 3.
            for (int i = 0; i < count; i++) list[i] = Add<T>(prefix + i, parent);
            return list;
        }

        /// <summary>A panel script on its own object under the canvas, with its UIGameObject as a child.</summary>
        static T Panel<T>(string name, Transform canvas, bool shown) where T : MonoBehaviour
        {
            var go = Ui(name, canvas);
            // The panel object itself is always active; `shown` applies only to the UI child made
            // on the next line.
            var panel = go.AddComponent<T>();
            var ui = Ui(name + "UI", go.transform, shown);
            // T must declare a public instance field named exactly UIGameObject; otherwise
            // GetField returns null and the SetValue call throws.
            typeof(T).GetField("UIGameObject").SetValue(panel, ui);
            return panel;
        }

        static Transform Canvas()
        {
            var canvas = Ui("Canvas", null);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            canvas.transform.position = new Vector3(640, 360, 0);
            return canvas.transform;
        }

        /// <summary>A prefab asset: its script references are filled inside it, then it leaves the scene.</summary>
        static GameObject Prefab(GameObject root)
        {
            // Fill runs while the root is still a scene object, before MakePrefab takes it out of
            // the scene. FillScene at the end of a build would no longer reach it.
            Placeholders.Fill(root);
            return Engine.MakePrefab(root);
        }

        static void Set(object target, string field, object value)
        {
            // NonPublic is included so that private serialized fields, such as textTag on
            // UIWjTextTag, can be set. A wrong field name makes GetField return null, and the call
            // then throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>A static label that shows one TextTag through the language sheets.</summary>
        static Text Label(string name, Transform parent, TextTag tag)
        {
            var text = Txt(name, parent);
            // The tag component sits on the same object as the Text. Its field is written through
            // Set because it is not assigned directly.
            Set(text.gameObject.AddComponent<UIWjTextTag>(), "textTag", tag);
            return text;
        }

        static void FillScene()
        {
            // Only parentless objects are passed to Fill, one call per root. Builders call this
            // last, so Fill runs after every hand-set reference is in place.
            foreach (var go in Engine.Objects)
                if (go.transform.parent == null) Placeholders.Fill(go);
        }

        static MessageWindow Messages(Transform canvas)
        {
            var window = Add<MessageWindow>("MessageWindow", canvas);
            // The dialog's text and its two buttons hang under tanchang, the prize popup hangs
            // under Props (which starts inactive), and the toast is a third child of the window.
            window.tanchang = Ui("tanchang", window.transform);
            window.txtMessageTanKuang = Txt("txtMessageTanKuang", window.tanchang.transform);
            window.btnBuy = Btn("btnBuy", window.tanchang.transform);
            window.btnCanel = Btn("btnCanel", window.tanchang.transform);
            window.Props = Ui("Props", window.transform, false);
            window.gift = Img("gift", window.Props.transform);
            window.giftnum = Txt("giftnum", window.Props.transform);
            window.btnClose = Btn("btnClose", window.Props.transform);
            var toast = Add<MessageAni>("tusi", window.transform);
            // The toast's Image is on the toast object itself, while its Text is on a child.
            toast.img = toast.gameObject.AddComponent<Image>();
            toast.txt = Txt("txtToast", toast.transform);
            toast.aniTime = 2f;
            window.tusi = toast;
            return window;
        }

        // ------------------------------------------------------------------ cars
        /// <summary>A car: the RCC controllers on a rigidbody, four wheels and the children the scripts find.</summary>
        static GameObject Car(string name, int id, bool player)
        {
            var car = Go(name, null);
            // This tag is the only difference between the player build and the AI build of the
            // same car. Both come from this method with the same name and id.
            car.tag = player ? "Player" : "AI";
            var rigid = car.AddComponent<Rigidbody>();
            rigid.mass = 1000f;
            var controller = car.AddComponent<RCC_CarControllerV3>();
            var ai = car.AddComponent<RCC_AICarController>();
            var paint = car.AddComponent<PlayShare>();
            car.AddComponent<MapMarker>();
            controller.engineRunning = true;
            controller.behaviorType = RCC_CarControllerV3.BehaviorType.Racing;
            // The centre of mass is a child placed 0.3 above the car's origin.
            controller.COM = Go("COM", car.transform).transform;
            controller.COM.localPosition = new Vector3(0, 0.3f, 0);
            Go("carHead", car.transform).transform.localPosition = new Vector3(0, 0.5f, 2f);
            // Both flame points are at the same spot, 2.2 behind the origin; carHead is 2 ahead of
            // it.
            Go("Flame1", car.transform).transform.localPosition = new Vector3(0, 0.3f, -2.2f);
            Go("Flame2", car.transform).transform.localPosition = new Vector3(0, 0.3f, -2.2f);
            Go("Light", car.transform);
            var info = Go("Info", car.transform);
            info.transform.localPosition = new Vector3(0, 2f, 0);
            // Info floats 2 above the car and holds the rank and name TextMeshes. The AI
            // controller also gets the car's own controller and rigidbody.
            ai.info = info.transform;
            ai.carRank = Go("carRank", info.transform).AddComponent<TextMesh>();
            ai.racerName = Go("racerName", info.transform).AddComponent<TextMesh>();
            ai.carController = controller;
            ai.rigid = rigid;
            var wheels = new RCC_WheelCollider[4];
            string[] wheelNames = { "FrontLeft", "FrontRight", "RearLeft", "RearRight" };
            for (int i = 0; i < 4; i++)
            {
                var w = Go(wheelNames[i], car.transform);
                // Even indices sit on the left (x -0.8) and indices 0 and 1 sit at the front (z
                // +1.3). For example, i = 2 (RearLeft) gives (-0.8, 0.35, -1.3) and i = 1
                // (FrontRight) gives (0.8, 0.35, 1.3).
                w.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.35f, i < 2 ? 1.3f : -1.3f);
                wheels[i] = w.AddComponent<RCC_WheelCollider>();
            }
            // The wheels array follows the order of wheelNames, so indices 0 to 3 map to the four
            // controller slots in that same order.
            controller.FrontLeftWheelCollider = wheels[0];
            controller.FrontRightWheelCollider = wheels[1];
            controller.RearLeftWheelCollider = wheels[2];
            controller.RearRightWheelCollider = wheels[3];
            paint.bodyMaterial = new Material { name = name + "Body" };
            // The body colour comes from the car's index. For example, id 3 gives h = 3/7 ≈ 0.43
            // and h*6 ≈ 2.57, so r = 0, g = 1 and b ≈ 0.57.
            paint.bodyMaterial.SetColor("_DiffuseColor", Hue(id / 7f));
            paint.spoilerMaterial = new Material { name = name + "Spoiler" };
            // The caller receives the prefab, not a scene object.
            return Prefab(car);
        }

        // ------------------------------------------------------------------ Garage
        static void BuildGarage()
        {
            // One object carries GameContext, SoundManager and TimeWJ. IsTest is copied into it
            // here, at build time.
            var context = Go("GameContext", null).AddComponent<GameContext>();
            context.isTest = IsTest;
            var sound = context.gameObject.AddComponent<SoundManager>();
            sound.allClips = Array.ConvertAll(Sounds, s => new AudioClip { name = s });
            context.gameObject.AddComponent<TimeWJ>();
            // Both arrays are sized by CarNames, so index i in each holds the player and AI
            // versions of the same car, with the same tint.
            context.prefabs = new RCC_CarControllerV3[CarNames.Length];
            context.aiPrefabs = new RCC_CarControllerV3[CarNames.Length];
            for (int i = 0; i < CarNames.Length; i++)
            {
                context.prefabs[i] = Car(CarNames[i], i, true).GetComponent<RCC_CarControllerV3>();
                context.aiPrefabs[i] = Car(CarNames[i], i, false).GetComponent<RCC_CarControllerV3>();
            }

            var carPos = Go("CarPos", null);
            var stand = Go("Stand", carPos.transform);
            stand.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Stand" };
            // The stand's ScrollingUVs is passed to CarsView as `scr` below.
            var scroll = stand.AddComponent<ScrollingUVs>();
            var camera = Go("Main Camera", null);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 2f, -6f);
            var rotate = camera.AddComponent<CameraRotate>();
            rotate.center = carPos.transform;
            // Two fixed camera targets sit beside the car position, and CameraRotate starts
            // disabled.
            rotate.targets = new[] { Go("PaintView", null).transform, Go("UpgradeView", null).transform };
            rotate.targets[0].position = new Vector3(3f, 1.5f, -3f);
            rotate.targets[1].position = new Vector3(-3f, 1f, -4f);
            rotate.enabled = false;
            Go("UIAnimation", null).AddComponent<UIAnimation>();
            var pools = Go("PoolManager", null).AddComponent<PoolManager>();
            // The pool manager gets a fresh ObjectPoolList asset whose list is empty, so no pool
            // exists until something adds one.
            pools.poolList = ScriptableObject.CreateInstance<ObjectPoolList>();
            pools.poolList.PoolList = new List<ObjectPool>();

            var canvas = Canvas();
            // DragCamera lives under the canvas. It shares the camera transform and the CarPos
            // centre with CameraRotate.
            var drag = Add<DragCamera>("DragCamera", canvas);
            drag.cameraTran = camera.transform;
            drag.center = carPos.transform;

            // The CarsView, MenuView, ShopView, MapView and SetView panel UIs all start hidden;
            // Panel is called with shown false for each.
            BuildCarsView(canvas, drag, rotate, carPos, scroll);
            BuildMenu(canvas, drag, carPos);
            BuildShop(canvas, carPos);
            BuildMapView(canvas);
            BuildSetView(canvas);
            var bonus = Add<Bonus>("Bonus", canvas);
            // The Bonus UI object starts inactive, and its close button is under it.
            bonus.UiGameObject = Ui("BonusUI", bonus.transform, false);
            bonus.btnClose = Btn("btnClose", bonus.UiGameObject.transform);
            // FillScene runs last, once every panel and prefab has been wired.
            FillScene();
        }

        static void BuildMenu(Transform canvas, DragCamera drag, GameObject carPos)
        {
            var menu = Panel<MenuView>("MenuView", canvas, false);
            var ui = menu.UIGameObject.transform;
            menu.dragCamera = drag;
            menu.carpos = carPos.transform;
            // The play prompt is a Label, so its text comes from TextTag.PLAY and not from a
            // hand-set string.
            menu.txtTapToPlay = Label("txtTapToPlay", ui, TextTag.PLAY);
            menu.btnPlay = Btn("btnPlay", ui);
            menu.imgCurrentLanguage = Img("imgCurrentLanguage", ui);
            menu.btnSelecteLanguage = Btn("btnSelecteLanguage", ui);
            menu.imgLanguages = Img("imgLanguages", ui);
            var languages = menu.imgLanguages.transform;
            // Each entry must equal the suffix of a public MenuView field named "btnLg" plus the
            // entry, spelled exactly as it stands; otherwise GetField returns null and SetValue
            // throws.
            foreach (var lg in new[] { "English", "German", "French", "Spainish", "Arabic", "Russian", "Portuguese", "Japanese", "Korean" })
            {
                var btn = Btn("btnLg" + lg, languages);
                btn.image.sprite = Sprite("flag" + lg);
                typeof(MenuView).GetField("btnLg" + lg).SetValue(menu, btn);
            }
            // The message window is built here and handed only to the menu.
            menu.messageWindow = Messages(canvas);
            var sign = Add<Sign>("Sign", canvas);
            sign.btnSign = Btn("btnSign", sign.transform);
            sign.btnClose = Btn("btnClose", sign.transform);
            // Both arrays hold seven entries. Index i belongs to the object named day(i+1), so
            // Geteds[0] and Locked[0] sit under day1.
            sign.Geteds = new Image[7];
            sign.Locked = new Image[7];
            for (int i = 0; i < 7; i++)
            {
                var day = Img("day" + (i + 1), sign.transform);
                Label("txtDay", day.transform, TextTag.Login_prize);
                sign.Geteds[i] = Img("geted", day.transform);
                sign.Locked[i] = Img("locked", day.transform);
            }
            menu.sign = sign;
        }

        static void BuildCarsView(Transform canvas, DragCamera drag, CameraRotate rotate, GameObject carPos, ScrollingUVs scroll)
        {
            var cars = Panel<CarsView>("CarsView", canvas, false);
            var ui = cars.UIGameObject.transform;
            cars.dragCamera = drag;
            cars.cameraRotate = rotate;
            cars.CarPos = carPos.transform;
            cars.scr = scroll;
            // The Rate prefab is a bare UI object with no components.
            cars.Rate = Prefab(Ui("Rate", null));
            cars.coin = Sprite("coin");
            cars.dia = Sprite("diamond");
            // Six level sprites in the order C, B, A, S, SS, SSS, so index 0 is C and index 5 is
            // SSS.
            cars.carLevel = Sprites("C", "B", "A", "S", "SS", "SSS");

            cars.btnBack = Btn("btnBack", ui);
            cars.top = Ui("top", ui);
            var top = cars.top.transform;
            cars.txtPlayerCoins = Txt("txtPlayerCoins", top);
            cars.txtPlayerTickets = Txt("txtPlayerTickets", top);
            cars.txtPlayerNos = Txt("txtPlayerNos", top);
            // Each name is both the object name and the public CarsView field it fills, so the two
            // must match.
            foreach (var name in new[] { "btnSet", "btnShop", "btnGetCoins", "btnGetDiamond", "btnGetNos", "btnShowSign", "btnRemoveAds" })
                typeof(CarsView).GetField(name).SetValue(cars, Btn(name, top));
            // The remove-ads button also carries a GoodMono.
            cars.btnRemoveAds.gameObject.AddComponent<GoodMono>();

            var nameAndRate = Ui("CarnameAndrate", ui);
            cars.txtCarName = Txt("txtCarName", nameAndRate.transform);
            cars.imgLevel = Img("imgLevel", nameAndRate.transform);
            // The lock panel's RectTransform is kept as objLock, and the buy button, price text
            // and price image all hang under it.
            cars.objLock = (RectTransform)Ui("objLock", ui).transform;
            cars.btnBuyCar = Btn("btnBuyCar", cars.objLock);
            cars.txtCarCoin = Txt("txtCarCoin", cars.objLock);
            // ConisOrDia is a one-element array here.
            cars.ConisOrDia = new[] { Img("imgCarPrice", cars.objLock) };

            cars.imgBottom = Img("imgBottom", ui, false);
            foreach (var name in new[] { "btnColor", "btnUp", "btnGetFree", "btnBonus" })
                typeof(CarsView).GetField(name).SetValue(cars, Btn(name, cars.imgBottom.transform));
            cars.btnPreCar = Btn("btnPreCar", ui);
            cars.btnNextCar = Btn("btnNextCar", ui);
            cars.btnNext = Btn("btnNext", ui);

            var stats = Ui("stats", ui).transform;
            // The nested loops set eight fields, imgUp and imgNext for each stat (imgUpSpeed,
            // imgNextSpeed, and so on), all as filled bars under one stats object.
            foreach (var stat in new[] { "Speed", "Brake", "Nos", "Acc" })
                foreach (var bar in new[] { "imgUp", "imgNext" })
                    typeof(CarsView).GetField(bar + stat).SetValue(cars, Bar(bar + stat, stats));

            cars.imgUp = Img("imgUp", ui, false);
            var up = cars.imgUp.transform;
            // The upgrade rows use Fuel where the bars above use Nos, and each list matches its
            // own CarsView field names. For example, Fuel fills btnUpFuel, txtCurrentFuel,
            // txtNextFuel, txtFuelUpCoins and imgFuelUpPrice.
            foreach (var stat in new[] { "Speed", "Brake", "Fuel", "Acc" })
            {
                var row = Ui("row" + stat, up).transform;
                typeof(CarsView).GetField("btnUp" + stat).SetValue(cars, Btn("btnUp" + stat, row));
                typeof(CarsView).GetField("txtCurrent" + stat).SetValue(cars, Txt("txtCurrent" + stat, row));
                typeof(CarsView).GetField("txtNext" + stat).SetValue(cars, Txt("txtNext" + stat, row));
                typeof(CarsView).GetField("txt" + stat + "UpCoins").SetValue(cars, Txt("txt" + stat + "UpCoins", row));
                typeof(CarsView).GetField("img" + stat + "UpPrice").SetValue(cars, Img("img" + stat + "UpPrice", row));
            }

            cars.imgColor = Img("imgColor", ui, false);
            var colors = cars.imgColor.transform;
            // The colour buttons and lock images are parallel arrays of 10. Button i is tinted
            // Hue(i/10); for example, i = 5 is cyan and its padlock is imgColorlocked[5].
            cars.btnColors = new Button[10];
            cars.imgColorlocked = new Image[10];
            for (int i = 0; i < 10; i++)
            {
                cars.btnColors[i] = Btn("btnColor" + i, colors);
                cars.btnColors[i].image.color = Hue(i / 10f);
                cars.imgColorlocked[i] = Img("imgColorlocked", cars.btnColors[i].transform);
                cars.imgColorlocked[i].sprite = Sprite("padlock");
            }
            cars.btnApplyColor = Btn("btnApplyColor", colors);
            cars.btnColorInit = Btn("btnColorInit", colors);
        }

        static void BuildShop(Transform canvas, GameObject carPos)
        {
            var shop = Panel<ShopView>("ShopView", canvas, false);
            var ui = shop.UIGameObject.transform;
            shop.CarPos = carPos;
            shop.selected = Sprite("selected");
            shop.noselect = Sprite("noselect");
            foreach (var name in new[] { "btnBack", "btnShowDiamond", "btnShowGift", "btnShowCoins", "btnShowNos", "btnClose" })
                typeof(ShopView).GetField(name).SetValue(shop, Btn(name, ui));
            shop.txtPlayerCoins = Txt("txtPlayerCoins", ui);
            shop.txtPlayerTickets = Txt("txtPlayerTickets", ui);
            shop.txtPlayerNos = Txt("txtPlayerNos", ui);
            shop.imgShopCoins = Img("imgShopCoins", ui);
            shop.imgShopDiamond = Img("imgShopDiamond", ui);
            shop.imgShopNos = Img("imgShopNos", ui);
            shop.imgShopGift = Img("imgShopGift", ui);
            // GoodParent holds one goods container per page in the order coins, diamond, nos,
            // gift, matching the order the pages are made in.
            shop.GoodParent = Array.ConvertAll(new[] { shop.imgShopCoins, shop.imgShopDiamond, shop.imgShopNos, shop.imgShopGift },
                page => (RectTransform)Ui("goods", page.transform).transform);
            shop.imgCarGift = Img("imgCarGift", ui, false);
            shop.btnBuy = Btn("btnBuy", shop.imgCarGift.transform);
            shop.btnCancel = Btn("btnCancel", shop.imgCarGift.transform);
            // The shop item is built as a root object, with no parent, so Prefab can turn it into
            // an asset that ShopView uses as a template.
            var item = Add<GoodMono>("item", null);
            item.txtDes = Txt("txtDes", item.transform);
            item.txtPrice = Txt("txtPrice", item.transform);
            shop.item = Prefab(item.gameObject).GetComponent<GoodMono>();
        }

        static void BuildMapView(Transform canvas)
        {
            var map = Panel<MapView>("MapView", canvas, false);
            var ui = map.UIGameObject.transform;
            map.txtEpisodeName = Txt("txtEpisodeName", ui);
            map.btnBack = Btn("btnBack", ui);
            map.btnPreEpisode = Btn("btnPreEpisode", ui);
            map.btnNextEpisode = Btn("btnNextEpisode", ui);
            // The cards container is empty in the scene.
            map.cardParent = (RectTransform)Ui("cards", ui).transform;
            map.imgExam = Ui("imgExam", ui);
            Label("txtUnlockEpisode", map.imgExam.transform, TextTag.Unlock_Episode);
            map.txtExamPrice = Txt("txtExamPrice", map.imgExam.transform);
            map.btnExam = Btn("btnExam", map.imgExam.transform);

            // The map card is also built as a root object and becomes the prefab MapView keeps as
            // mapCard.
            var card = Add<MapSelect>("mapCard", null);
            card.BG = card.gameObject.AddComponent<Image>();
            card.btnClick = Btn("btnClick", card.transform);
            card.mapSprite = Img("mapSprite", card.transform);
            card.levelName = Txt("levelName", card.transform);
            card.sceneName = Txt("sceneName", card.transform);
            // The best-time text sits one level deeper, under a BestTime object.
            card.txtBestTime = Txt("txtBestTime", Ui("BestTime", card.transform).transform);
            // Exactly three star images are made, named star0 to star2.
            card.stars = Many<Image>("star", 3, card.transform);
            card.brightStar = Sprite("brightStar");
            card.darkStar = Sprite("darkStar");
            card.unlockedSp = Sprite("unlocked");
            card.lockedSp = Sprite("locked");
            map.mapCard = Prefab(card.gameObject).GetComponent<MapSelect>();
        }

        static void BuildSetView(Transform canvas)
        {
            var set = Panel<SetView>("SetView", canvas, false);
            var ui = set.UIGameObject.transform;
            foreach (var name in new[] { "btnClose", "btnGray", "btnArrow", "btnInCar", "btnOutCar" })
                typeof(SetView).GetField(name).SetValue(set, Btn(name, ui));
            // The four buttons sit at fixed offsets: two at y 0 and two at y -100, with x at -100
            // and 100 in each row.
            set.btnGray.transform.localPosition = new Vector3(-100, 0, 0);
            set.btnArrow.transform.localPosition = new Vector3(100, 0, 0);
            set.btnInCar.transform.localPosition = new Vector3(-100, -100, 0);
            set.btnOutCar.transform.localPosition = new Vector3(100, -100, 0);
            set.imgNoSet0 = Img("imgNoSet0", ui);
            set.imgNoSet1 = Img("imgNoSet1", ui);
            // Both markers get the same Sprite instance.
            set.imgNoSet0.sprite = set.imgNoSet1.sprite = Sprite("marker");
            set.musicSlider = Add<Slider>("musicSlider", ui);
            set.soundSlider = Add<Slider>("soundSlider", ui);
        }

        // ------------------------------------------------------------------ Loading
        static void BuildLoading()
        {
            // The Loading scene has no GameContext, camera or prefabs, only a canvas and the
            // LoadImg with its texts.
            var canvas = Canvas();
            var load = Add<LoadImg>("LoadImg", canvas);
            // The load indicator is a filled image made by Bar.
            load.imgload = Bar("imgload", load.transform);
            load.txtName = Txt("txtName", load.transform);
            load.txtDesc = Txt("txtDesc", load.transform);
            load.txtPrice = Txt("txtPrice", load.transform);
            load.txtTs = Txt("txtTs", load.transform);
            load.txtJindu = Txt("txtJindu", load.transform);
            // FillScene runs last here as well, after the LoadImg fields are set.
            FillScene();
        }
    }
}
