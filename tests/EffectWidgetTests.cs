/*
 * Tests the menu widgets. These are the PromptNew countdown of chained scale tweens, language
 * switching of labels, sprites, fonts, positions and collider sizes, on-screen touch buttons, and
 * the drag-scrolled map with its upgrade item. Objects are built with Make, input arrives through
 * Input.touches or SendMessage, and engine steps let the components react.
 */
using UnityEngine;
using Xunit;

public class EffectWidgetTests : TestBase
{
    [Fact]
    public void CountdownRunsThreeTwoOneStartEachTweenStartingTheNext()
    {
        var prompt = Make<PromptNew>("Prompt");
        GameObject Step(string name, bool on)
        {
            // Each tween scales up from zero and calls the prompt's ActionCallback when it
            // finishes. Only "3" starts enabled and active, so the callbacks are what bring in
            // each later step.
            var tween = Make<TweenScale>(name, t => { t.from = Vector3.zero; t.AddOnFinished(prompt.gameObject, "ActionCallback"); t.enabled = on; }, prompt);
            tween.gameObject.SetActive(on);
            return tween.gameObject;
        }
        prompt.cutdown03 = Step("3", true);
        prompt.cutdown02 = Step("2", false);
        prompt.cutdown01 = Step("1", false);
        prompt.cutdownStart = Step("start", false);
        prompt.cutdownBG = Step("BG", false);

        // After 1.5 s, "3" has finished and hidden and "2" is about halfway (scale 0.3 to 0.7), so
        // each tween runs for roughly a second.
        Engine.Run(1.5f);
        Assert.False(prompt.cutdown03.activeSelf);
        Assert.True(prompt.cutdown02.activeSelf);
        Assert.InRange(prompt.cutdown02.transform.localScale.x, 0.3f, 0.7f);
        Assert.False(prompt.cutdown01.activeSelf);

        // By 5.1 s, "2" and "1" are hidden, "start" and the background are shown, and the
        // background has reached full scale.
        Engine.Run(3.6f);
        Assert.False(prompt.cutdown02.activeSelf || prompt.cutdown01.activeSelf);
        Assert.True(prompt.cutdownStart.activeSelf && prompt.cutdownBG.activeSelf);
        Assert.Equal(Vector3.one, prompt.cutdownBG.transform.localScale);
        NoExceptions();
    }

    [Fact]
    public void LanguageChoosesSpriteLabelFontPlaceAndSize()
    {
        // uiFont index 0 serves Chinese and index 1 serves English, as the font asserts show.
        var ui = Make<UIManager>("UIManager", u => u.uiFont = new[] { Make<UIFont>("FontCN"), Make<UIFont>("FontEN") });
        UIManager.currentLang = "English";
        var screen = new GameObject("Screen").transform;
        var title = Make<LangSwitcher>("Title", s =>
        {
            s.nameCN = "开始"; s.nameEN = "Start";
            s.label = s.gameObject.AddComponent<UILabel>();
            s.posCN = new GameObject("PosCN").transform; s.posCN.position = new Vector3(1, 2, 0);
            s.posEN = new GameObject("PosEN").transform; s.posEN.position = new Vector3(3, 4, 0);
        }, screen);
        // An empty English name disables the sprite instead of giving it a blank sprite name.
        var logo = Make<LangSwitcher>("Logo", s => { s.nameCN = "logo_cn"; s.nameEN = ""; s.sprite = s.gameObject.AddComponent<UISprite>(); }, screen);
        // The collider takes x and y from the chosen size and gets z = 0.
        var box = Make<ChangeSpriteSize>("Box", c => { c.sizeCN = new Vector3(2, 1, 1); c.sizeEN = new Vector3(3, 1, 1); c.thisCollider = c.gameObject.AddComponent<BoxCollider>(); }, screen);

        Assert.Equal("Start", title.label.text);
        Assert.Same(ui.uiFont[1], title.label.font);
        Assert.Equal(new Vector3(3, 4, 0), title.transform.position);
        Assert.False(logo.sprite.enabled);
        Assert.Equal(new Vector3(3, 1, 1), box.transform.localScale);
        Assert.Equal(new Vector3(3, 1, 0), box.thisCollider.size);

        UIManager.currentLang = UIManager.Chinese;
        // Toggling the screen off and on makes each switcher apply the newly set language.
        screen.gameObject.SetActive(false);
        screen.gameObject.SetActive(true);
        Assert.Equal("开始", title.label.text);
        Assert.Same(ui.uiFont[0], title.label.font);
        Assert.Equal(new Vector3(1, 2, 0), title.transform.position);
        Assert.Equal("logo_cn", logo.sprite.spriteName);
        Assert.Equal(new Vector3(2, 1, 0), box.thisCollider.size);
        NoExceptions();
    }

    [Fact]
    public void TouchButtonsPressInsideTheirRectangleAndShowTheirTextures()
    {
        Texture normal = new Texture(), pressed = new Texture();
        void Touch(float x, float y, TouchPhase phase, int finger = 1)
        {
            Input.touches = new[] { new UnityEngine.Touch { fingerId = finger, position = new Vector2(x, y), phase = phase } };
            Engine.Step(0.02f);
        }
        var fire = Make<Button>("Fire", b => { b.gameObject.AddComponent<GUITexture>(); b.transform.localScale = Vector3.zero; b.buttonNormalTexture = normal; b.buttonPressTexture = pressed; });
        var buff = Make<BuffButton>("Buff", b => { b.gameObject.AddComponent<GUITexture>(); b.transform.position = new Vector3(1, 0, 0); b.transform.localScale = Vector3.zero; b.buttonNormalTexture = normal; b.buttonPressTexture = pressed; });
        var gui = fire.GetComponent<GUITexture>();

        // A touch beginning inside Fire presses it and shows the pressed texture. A Moved touch
        // from the same finger keeps it held. An empty touch list releases it and restores the
        // normal texture.
        Touch(700, 50, TouchPhase.Began);
        Assert.True(fire.isButtonDown);
        Assert.Same(pressed, gui.texture);
        Assert.False(buff.isButtonDown);
        Touch(720, 60, TouchPhase.Moved);
        Assert.True(fire.isButtonDown);
        Input.touches = new UnityEngine.Touch[0];
        Engine.Step(0.02f);
        Assert.False(fire.isButtonDown);
        Assert.Same(normal, gui.texture);
        // A second finger starting at (660, 150) lands on Buff, which sits at x = 1.
        Touch(660, 150, TouchPhase.Began, 2);
        Assert.True(buff.isButtonDown);
        Assert.Same(pressed, buff.GetComponent<GUITexture>().texture);

        // SetAlpha sets a lasting alpha that steps keep. SetRootAlpha changes the colour only
        // until the next step, which brings back 0.8.
        fire.SetAlpha(0.8f);
        Engine.Step(0.02f);
        Assert.Equal(0.8f, gui.color.a);
        fire.SetRootAlpha(0.2f);
        Assert.Equal(0.2f, gui.color.a);
        Engine.Step(0.02f);
        Assert.Equal(0.8f, gui.color.a);

        var skills = new Texture[7];
        for (int i = 0; i < 7; i++) skills[i] = new Texture();
        var skill = Make<Button>("Skill", b => { b.gameObject.AddComponent<GUITexture>(); b.buttonType = Button.BUTTON_TYPE.BUTTONT_SETSSKILL; b.setsSkillList.AddRange(skills); });
        // Type 9 is past the seven textures, so the last one (index 6) is shown with alpha 0.01.
        // Type 2 selects index 2, while a plain Fire button ignores the call and keeps its
        // texture.
        skill.SetSetsSkillType(9);
        Assert.Same(skills[6], skill.GetComponent<GUITexture>().texture);
        Assert.Equal(0.01f, skill.GetComponent<GUITexture>().color.a);
        skill.SetSetsSkillType(2);
        fire.SetSetsSkillType(2);
        Assert.Same(skills[2], skill.GetComponent<GUITexture>().texture);
        Assert.Same(normal, gui.texture);
        NoExceptions();
    }

    [Fact]
    public void OnlyAFingerThatLandsOnAButtonHoldsIt()
    {
        var fire = Make<Button>("Fire", b => { b.gameObject.AddComponent<GUITexture>(); b.transform.localScale = Vector3.zero; });
        var buff = Make<BuffButton>("Buff", b => { b.gameObject.AddComponent<GUITexture>(); b.transform.position = new Vector3(1, 0, 0); b.transform.localScale = Vector3.zero; });
        // Finger 1 begins outside both buttons and finger 2 begins on Buff. Then finger 1 slides
        // onto Fire and finger 2 turns Stationary. Neither button is held afterwards: sliding onto
        // a button does not press it, and a Stationary phase does not keep Buff held.
        var touches = new[] { new Touch { fingerId = 1, position = new Vector2(100, 100), phase = TouchPhase.Began }, new Touch { fingerId = 2, position = new Vector2(660, 150), phase = TouchPhase.Began } };
        Input.touches = touches;
        Engine.Step(0.02f);
        Assert.True(buff.isButtonDown);
        Assert.False(fire.isButtonDown);

        touches[0].position = new Vector2(700, 50); touches[0].phase = TouchPhase.Moved;
        touches[1].phase = TouchPhase.Stationary;
        Engine.Step(0.02f);
        Assert.False(fire.isButtonDown || buff.isButtonDown);

        // A new finger beginning on Fire holds it. Sliding off releases it, and sliding back on
        // does not press it again.
        Input.touches = new[] { new Touch { fingerId = 3, position = new Vector2(700, 50), phase = TouchPhase.Began } };
        Engine.Step(0.02f);
        Assert.True(fire.isButtonDown);
        Input.touches[0].position = new Vector2(100, 50); Input.touches[0].phase = TouchPhase.Moved;
        Engine.Step(0.02f);
        Input.touches[0].position = new Vector2(700, 50);
        Engine.Step(0.02f);
        Assert.False(fire.isButtonDown);
        NoExceptions();
    }

    [Fact]
    public void MapScrollsByHalfTheDragAndTheUpgradeItemShowsItsLevel()
    {
        var map = Make<MoveScroll>("Map");
        var area = Make<DragMoveScroll>("DragArea", d => d.scrollView = map);
        // The map moves by half the drag along x only: -100 becomes -50, and the 30 in y is
        // ignored.
        area.gameObject.SendMessage("OnDrag", new Vector2(-100, 30));
        Assert.Equal(new Vector3(-50, 0, 0), map.transform.localPosition);

        var item = Make<UpgradeItem>("Armor", i => { i.itemLevelBarSprite = Make<UISprite>("Bar", null, i); i.itemLevelLabel = Make<UILabel>("Level", null, i); });
        // Level 3 of 10 gives a fill of 0.3 and the label "3/10".
        item.SetInitData(null, 1, 3, 10);
        Assert.Equal(0.3f, item.itemLevelBarSprite.fillAmount, 5);
        Assert.Equal("3/10", item.itemLevelLabel.text);
        NoExceptions();
    }

    [Fact]
    public void MapStaysWithinItsEdgesAndIgnoresDragsWhileInactive()
    {
        var map = Make<MoveScroll>("Map");
        var area = Make<DragMoveScroll>("DragArea", d => d.scrollView = map);
        // Movement is clamped to x between -990 and 190. A disabled drag area ignores drags
        // entirely.
        area.gameObject.SendMessage("OnDrag", new Vector2(-3000, 0));
        Assert.Equal(-990f, map.transform.localPosition.x);
        area.gameObject.SendMessage("OnDrag", new Vector2(5000, 0));
        Assert.Equal(190f, map.transform.localPosition.x);
        area.enabled = false;
        area.gameObject.SendMessage("OnDrag", new Vector2(-100, 0));
        Assert.Equal(190f, map.transform.localPosition.x);
    }
}
