/*
 * Covers the HUD widgets: the tooltip's fade, follow and removal, a tooltip with no content, the
 * button texts and click, and per-axis vector editing. Each test loads the HUD for one frame and
 * drives a widget through its pointer handlers or input-field events, with Host.Run advancing
 * time.
 */
using System.Linq;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UiTests : SceneTest
{
    /// <summary>
    /// The tooltip is looked up on every call, so null means it has been destroyed.
    /// </summary>
    private static TooltipHandler Tooltip() => Object.FindObjectOfType<TooltipHandler>();

    [Fact]
    public void TooltipFadesInFollowsThePointerAndFadesOut()
    {
        LoadHud();
        Input.mousePosition = new Vector3(100, 100, 0);
        scene.restartTooltip.OnPointerEnter(new PointerEventData());
        Host.Run(0.2f);
        var alpha = Tooltip().GetComponent<CanvasGroup>();
        // At 0.2 s the alpha is still 0, and at 0.5 s in total it is 1.
        Assert.Equal(0, alpha.alpha);
        Assert.Equal("Restart the race", Tooltip().transform.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Assert.Same(scene.restartTooltip.transform.root, Tooltip().transform.parent);

        Input.mousePosition = new Vector3(200, 50, 0);
        Host.Run(0.3f);
        Assert.Equal(1, alpha.alpha);
        // The tooltip follows the pointer with an offset: (200, 50) becomes (220, 30).
        Assert.Equal(new Vector3(220, 30, 0), Tooltip().transform.position);

        scene.restartTooltip.OnPointerExit(new PointerEventData());
        Host.Run(0.3f);
        Assert.Null(Tooltip());
    }

    [Fact]
    public void NoContentProviderMeansNoTooltip()
    {
        LoadHud();
        scene.restartTooltip.SetContent(null);
        scene.restartTooltip.OnPointerEnter(new PointerEventData());
        // 0.6 s is longer than the 0.5 s that the fade-in needs, so no tooltip appears at all.
        Host.Run(0.6f);
        Assert.Null(Tooltip());
    }

    [Fact]
    public void TriButtonShowsItsTextsAndRunsItsAction()
    {
        LoadHud();
        var clicks = 0;
        scene.restartButton.click = () => clicks++;
        scene.restartButton.SetTitle("Again");

        scene.restartButton.OnPointerClick(new PointerEventData());

        Assert.Equal(1, clicks);
        // Child 0 keeps "Race" and child 1 takes the new title.
        Assert.Equal(new[] { "Race", "Again" }, new[] { 0, 1 }.Select(i => scene.restartButton.transform.GetChild(i).GetComponent<TextMeshProUGUI>().text));
        Assert.Equal("restart", scene.restartButton.GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void EditingOneAxisReportsTheWholeVector()
    {
        LoadHud();
        var reported = Vector3.zero;
        scene.vector3Input.BindValue(new Vector3(1, 2, 3), value => reported = value);
        Assert.Equal("2", scene.vectorFields[1].text);

        // Field index 1 holds y, so "5.5" replaces only y.
        scene.vectorFields[1].onEndEdit.Invoke("5.5");

        Assert.Equal(new Vector3(1, 5.5f, 3), reported);
        // An empty entry becomes 0, and the whole vector is reported again.
        scene.vectorFields[2].onEndEdit.Invoke("");
        Assert.Equal(new Vector3(1, 5.5f, 0), reported);
    }
}
