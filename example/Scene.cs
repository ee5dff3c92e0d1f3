using UnityEngine;

/// <summary>
/// Builds in code the scene that Unity would load (shared/scene.md): every window, object and component,
/// with their public fields set. Only the splash starts active; WindowManager shows one window at a time.
/// </summary>
public static class Scene
{
    static readonly string[] topicNames = { "1 SelfImage", "2 Friendships", "3 Independence", "4 Family", "5 Sexuality", "6 Drugs", "7 Kiusaaminen", "8 Elämänkatsomus", "9 Etiikka" };

    /// <summary>The windows in WindowManager's order, 0 to 10.</summary>
    public static GameObject[] windows;

    public static void Build()
    {
        WindowManager windowManager = new GameObject("WindowManager").AddComponent<WindowManager>();
        GameLoader gameLoader = new GameObject("WebLoader").AddComponent<GameLoader>();
        QuestionDatabase database = new GameObject("QuestionDatabase").AddComponent<QuestionDatabase>();
        Translator translator = new GameObject("Translator").AddComponent<Translator>();
        LanguageLoader languageLoader = new GameObject("LanguageLoader").AddComponent<LanguageLoader>();
        IAPManager iapManager = new GameObject("IAPManager").AddComponent<IAPManager>();
        IAPContentManager iapContentManager = new GameObject("IAPContentManager").AddComponent<IAPContentManager>();
        gameLoader.questionDatabase = database.gameObject;
        gameLoader.translator = translator.gameObject;
        gameLoader.windowManager = windowManager.gameObject;
        languageLoader.windowManager = windowManager.gameObject;
        iapManager.iapContentManager = iapContentManager;

        string[] windowNames = { "SplashScreen", "LanguageSelection", "MainMenu", "Info", "QuestionSettings", "Market", "QuestionDrawWindow", "QuestionViewer", "GameOver", "EnterSerialKeyWindow", "CategoryUnlockWindow" };
        windows = new GameObject[windowNames.Length];
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i] = new GameObject(windowNames[i]);
        }

        // 0 splash
        windows[0].AddComponent<SplashScreenWindow>();
        Sprite("Logo", windows[0], "splash");

        // 1 language selection
        languageLoader.flags = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            languageLoader.flags[i] = Make("Flag" + (i + 1), windows[1]);
            languageLoader.flags[i].AddComponent<FlagButton>();
            languageLoader.flags[i].AddComponent<UISprite>();
        }

        // 2 main menu
        translator.info = Button("InfoButton", windows[2], 3, windowManager).gameObject;
        translator.info.AddComponent<UILabel>();
        translator.begin = Button("BeginButton", windows[2], 4, windowManager).gameObject;
        translator.begin.AddComponent<UILabel>();
        Button("MarketButton", windows[2], 5, windowManager);
        Button("SerialKeyButton", windows[2], 9, windowManager);
        Make("LanguageButton", windows[2]).AddComponent<BackToLanguageButton>().windowManager = windowManager.gameObject;

        // 3 info
        translator.infoAboutGameTitle = Label("InfoTitle", windows[3], "").gameObject;
        translator.infoText = Label("InfoText", windows[3], "").gameObject;
        ResetDataButton resetDataButton = Make("ResetDataButton", windows[3]).AddComponent<ResetDataButton>();
        Button("InfoBackButton", windows[3], 2, windowManager);

        // 4 question settings
        translator.gameSettings = Label("SettingsTitle", windows[4], "").gameObject;
        translator.topics = Label("TopicsTitle", windows[4], "").gameObject;
        translator.questionAmount = Label("AmountTitle", windows[4], "").gameObject;
        translator.players = Label("PlayersTitle", windows[4], "").gameObject;
        SettingsTopicManager settingsTopicManager = Make("SettingsTopicManager", windows[4]).AddComponent<SettingsTopicManager>();
        translator.topicLabels = new GameObject[9];
        settingsTopicManager.topics = Topics(windows[4], translator.topicLabels);
        database.topicLabel = translator.topicLabels;
        for (int i = 6; i < 9; i++)
        {
            ExtraTopic extraTopic = settingsTopicManager.topics[i].AddComponent<ExtraTopic>();
            extraTopic.topicLabel = translator.topicLabels[i].GetComponent<UILabel>();
            extraTopic.topicToggle = settingsTopicManager.topics[i].GetComponent<UIToggle>();
            extraTopic.iapManager = iapManager;
            iapContentManager.objectsManaged.Add(extraTopic);
        }
        QuestionController questionController = Make("QuestionController", windows[4]).AddComponent<QuestionController>();
        questionController.maxQuestions = 16;
        questionController.slider = Make("AmountSlider", windows[4]);
        questionController.slider.AddComponent<UISlider>();
        questionController.label = Label("AmountLabel", windows[4], "").gameObject;
        questionController.infinityMark = Sprite("InfinityMark", windows[4], "infinity").gameObject;
        string[] audiences = { "Youngs", "YoungNAdult", "Adults" };
        GameObject[] radios = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            radios[i] = Figure(audiences[i], windows[4]);
            radios[i].AddComponent<UIToggle>().group = 1;
        }
        GeneratorButton generatorButton = Make("GeneratorButton", windows[4]).AddComponent<GeneratorButton>();
        generatorButton.gameObject.AddComponent<UISprite>().spriteName = "generator";
        generatorButton.questionDatabase = database.gameObject;
        generatorButton.typeRadioButton = radios;
        generatorButton.questionController = questionController.gameObject;
        generatorButton.topicObject = settingsTopicManager.topics;
        generatorButton.windowManager = windowManager.gameObject;
        generatorButton.helpLabel = Label("GeneratorHelp", windows[4], "").gameObject;
        translator.gameSettingsHelpLabel = generatorButton.helpLabel;

        // 5 market
        Button("MarketBackButton", windows[5], 2, windowManager);

        // 6 the draw: the wheel at the origin carries nine balls; the pointer sits on its rim at the top
        QuestionDrawAnimation wheel = Make("Wheel", windows[6]).AddComponent<QuestionDrawAnimation>();
        generatorButton.animationTrigger = wheel.gameObject;
        wheel.radius = 1;
        wheel.balls = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject ball = Sprite("Ball" + (i + 1), wheel.gameObject, "ball" + (i + 1)).gameObject;
            QuestionDrawTrigger trigger = ball.AddComponent<QuestionDrawTrigger>();
            trigger.ballID = i;
            trigger.center = wheel;
            trigger.glowEffect = Sprite("Ball" + (i + 1) + " Glow", ball, "glow").gameObject;
            trigger.sparkleEffect = Sprite("Ball" + (i + 1) + " Sparkle", ball, "sparkle").gameObject;
            trigger.soundEffect = new AudioClip { name = "hit" };
            trigger.sparkleSound = new AudioClip { name = "sparkle" };
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Collider>().radius = 0.15f;
            wheel.balls[i] = ball;
        }
        GameObject pointer = Sprite("Pointer", windows[6], "pointer").gameObject;
        pointer.transform.position = new Vector3(0, 1, 0);
        Collider pointerCollider = pointer.AddComponent<Collider>();
        pointerCollider.radius = 0.1f;
        pointerCollider.isTrigger = true;
        PickRandomQuestionButton bigBall = Sprite("BigBall", windows[6], "bigball0").gameObject.AddComponent<PickRandomQuestionButton>();
        bigBall.sparks1 = Sprite("BigBall Sparks", bigBall.gameObject, "sparks").gameObject;
        bigBall.ballGlow = Sprite("BigBall Glow", bigBall.gameObject, "glow").gameObject;
        bigBall.windowManager = windowManager.gameObject;
        bigBall.questionDatabase = database.gameObject;

        // 7 question viewer
        QuestionZone zone = Label("Question", windows[7], "").gameObject.AddComponent<QuestionZone>();
        zone.database = database.gameObject;
        zone.youngPic = Sprite("YoungPic", windows[7], "young").gameObject;
        zone.adultPic = Sprite("AdultPic", windows[7], "adult").gameObject;
        zone.youngGame = Sprite("YoungGame", windows[7], "younggame").gameObject;
        zone.adultGame = Sprite("AdultGame", windows[7], "adultgame").gameObject;
        zone.lastArrow = Sprite("LastArrow", windows[7], "arrowleft").gameObject;
        zone.lastArrow.AddComponent<LastQuestionButton>().QuestionDatabase = database.gameObject;
        zone.nextArrow = Sprite("NextArrow", windows[7], "arrowright").gameObject;
        zone.nextArrow.AddComponent<NextQuestionButton>().QuestionDatabase = database.gameObject;
        zone.currentQuestionNumber = Label("QuestionNumber", windows[7], "").gameObject;
        NewQuestionButton newQuestionButton = Sprite("NewQuestionBall", windows[7], "newball").gameObject.AddComponent<NewQuestionButton>();
        newQuestionButton.QuestionDatabase = database.gameObject;
        newQuestionButton.windowManager = windowManager.gameObject;
        newQuestionButton.generatorButton = generatorButton.gameObject;
        zone.ball = newQuestionButton.gameObject;
        zone.cross = Button("Cross", windows[7], 8, windowManager).gameObject;
        Label("TopicTitle", windows[7], "").gameObject.AddComponent<TopicTitleUpdate>().questionDatabase = database.gameObject;
        Sprite("TopicBall", windows[7], "ball1").gameObject.AddComponent<TopicBallUpdate>().questionDatabase = database.gameObject;
        TypeUpdate typeUpdate = Make("TypeBadges", windows[7]).AddComponent<TypeUpdate>();
        typeUpdate.questionDatabase = database.gameObject;
        typeUpdate.youngs = Sprite("YoungsBadge", typeUpdate.gameObject, "badgeyoungs").gameObject;
        typeUpdate.mixed = Sprite("MixedBadge", typeUpdate.gameObject, "badgemixed").gameObject;
        typeUpdate.adults = Sprite("AdultsBadge", typeUpdate.gameObject, "badgeadults").gameObject;
        translator.nextQuestion = Label("NextQuestionLabel", windows[7], "").gameObject;

        // 8 game over
        GameOverScreen gameOverScreen = Make("GameOverScreen", windows[8]).AddComponent<GameOverScreen>();
        gameOverScreen.youngs = Figure("YoungsFigure", gameOverScreen.gameObject);
        gameOverScreen.youngNAdult = Figure("YoungNAdultFigure", gameOverScreen.gameObject);
        gameOverScreen.adults = Figure("AdultsFigure", gameOverScreen.gameObject);
        Button("GameOverButton", windows[8], 4, windowManager);

        // 9 serial key
        GameObject serialInput = Make("SerialInput", windows[9]);
        UIInput input = serialInput.AddComponent<UIInput>();
        input.label = serialInput.AddComponent<UILabel>();
        serialInput.AddComponent<SerialKeyInputField>().inputField = input;
        AcceptSerialKeyButton acceptSerialKeyButton = Make("AcceptSerialKeyButton", windows[9]).AddComponent<AcceptSerialKeyButton>();
        acceptSerialKeyButton.windowManager = windowManager;
        acceptSerialKeyButton.label = input.label;
        acceptSerialKeyButton.errorText = Label("SerialError", windows[9], "Avain ei kelpaa.").gameObject;
        acceptSerialKeyButton.errorText.SetActive(false);
        Button("SerialBackButton", windows[9], 2, windowManager);

        // 10 category unlock, with its confirmation window
        UnlockTopicManager unlockTopicManager = Make("UnlockTopicManager", windows[10]).AddComponent<UnlockTopicManager>();
        unlockTopicManager.label = Label("UnlockLabel", windows[10], "");
        unlockTopicManager.topics = Topics(windows[10], new GameObject[9]);
        GameObject confirmationWindow = Make("ConfirmationWindow", windows[10]);
        EnableDisableObjectButton confirmButton = Make("ConfirmButton", windows[10]).AddComponent<EnableDisableObjectButton>();
        confirmButton.target = confirmationWindow;
        confirmButton.action = true;
        AcceptNewCategoriesButton acceptNewCategoriesButton = Make("AcceptNewCategoriesButton", confirmationWindow).AddComponent<AcceptNewCategoriesButton>();
        acceptNewCategoriesButton.windowManager = windowManager;
        acceptNewCategoriesButton.topicManager = unlockTopicManager;
        acceptNewCategoriesButton.confirmationWindow = confirmationWindow;
        EnableDisableObjectButton cancelButton = Make("CancelButton", confirmationWindow).AddComponent<EnableDisableObjectButton>();
        cancelButton.target = confirmationWindow;
        cancelButton.action = false;
        confirmationWindow.SetActive(false);

        resetDataButton.settingsTopicManager = settingsTopicManager;
        resetDataButton.unlockTopicManager = unlockTopicManager;

        windowManager.SplashScreen = windows[0];
        windowManager.LanguageSelection = windows[1];
        windowManager.MainMenu = windows[2];
        windowManager.Info = windows[3];
        windowManager.QuestionSettings = windows[4];
        windowManager.Market = windows[5];
        windowManager.QuestionDrawWindow = windows[6];
        windowManager.QuestionViewer = windows[7];
        windowManager.GameOver = windows[8];
        windowManager.EnterSerialKeyWindow = windows[9];
        windowManager.CategoryUnlockWindow = windows[10];
        for (int i = 1; i < windows.Length; i++)
        {
            windows[i].SetActive(false);
        }
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent, string spriteName)
    {
        UISprite sprite = Make(name, parent).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static UniversalWindowChangeButton Button(string name, GameObject parent, int targetPage, WindowManager windowManager)
    {
        UniversalWindowChangeButton button = Make(name, parent).AddComponent<UniversalWindowChangeButton>();
        button.targetPage = targetPage;
        button.windowManager = windowManager.gameObject;
        return button;
    }

    /// <summary>The nine topic toggles, named as their unlocks are saved, each with a child label.</summary>
    static GameObject[] Topics(GameObject parent, GameObject[] labels)
    {
        GameObject[] topics = new GameObject[topicNames.Length];
        for (int i = 0; i < topics.Length; i++)
        {
            topics[i] = Sprite(topicNames[i], parent, "topic" + (i + 1)).gameObject;
            topics[i].AddComponent<UIToggle>();
            labels[i] = Label(topicNames[i] + " label", topics[i], topicNames[i]).gameObject;
        }
        return topics;
    }

    /// <summary>An animated audience figure: eight cells, one every three frames, a sound on the fourth.</summary>
    static GameObject Figure(string name, GameObject parent)
    {
        PlayerButtonAnimation animation = Sprite(name, parent, name.ToLower() + "_idle").gameObject.AddComponent<PlayerButtonAnimation>();
        animation.animationName = name.ToLower() + "_anim";
        animation.idleName = name.ToLower() + "_idle";
        animation.cellAmount = 8;
        animation.modulus = 3;
        animation.soundCell = 3;
        animation.soundEffect = new AudioClip { name = name.ToLower() };
        return animation.gameObject;
    }
}
