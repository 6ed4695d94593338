/*
 * Calls GUISizerJS and questionCalc directly, with Screen's size set by hand, and reads their
 * results from Engine.drawn, a Transform or the returned value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The parts that are called directly: the canvas fit and the question helpers.</summary>
public class PartsTests
{
    [Fact]
    public void GuiSizerFitsTheCanvasWithBarsOnTheLongerAxis()
    {
        // On 1080x1920 the 1200x1920 canvas is scaled by 0.9 to 1080x1728, leaving (1920 − 1728) /
        // 2 = 96-pixel bars above and below. On 2400x1920 it keeps scale 1, with (2400 − 1200) / 2
        // = 600-pixel bars at each side.
        foreach (var (width, expected) in new[] { (1080, new Rect(0, 96, 1080, 1728)), (2400, new Rect(600, 0, 1200, 1920)) })
        {
            (Screen.width, Screen.height) = (width, 1920);
            GUISizerJS.BeginGUI();
            GUI.Label(new Rect(0, 0, 1200, 1920), "canvas");
            GUISizerJS.EndGUI();
            Assert.Equal(expected, Engine.drawn.Last().screen);
        }
        // The statics keep the values from the last fit, the 2400-wide screen.
        Assert.Equal(1f, GUISizerJS.scale);
        Assert.Equal(600f, GUISizerJS.offset.x);
    }

    [Fact]
    public void ApplyToTransformPlacesATransformOnAGuiRect()
    {
        (Screen.width, Screen.height) = (1080, 1920);
        var transform = new Transform();
        GUISizerJS.ApplyToTransformForOrthogonalProjection(new Rect(100, 200, 300, 400), transform);
        Assert.Equal((-900f, 648f, 0f), (transform.position.x, transform.position.y, transform.position.z));
        Assert.Equal(1.8f, transform.localScale.x, 4);
    }

    [Fact]
    public void ArraySplitterGivesTheFieldOfATabSeparatedLine() =>
        Assert.Equal("1 + 2 = ?", questionCalc.arraySplitter("2\tSums\t1 + 2 = ?\t3", 2));

    [Fact]
    public void GetFourNumbersGivesFourDistinctIndices()
    {
        // Sorted, the result must be 0 to 3, so the four indices are distinct and each is below 4;
        // twenty calls check more than one result.
        for (var i = 0; i < 20; i++)
            Assert.Equal(new[] { 0, 1, 2, 3 }, questionCalc.getFourNumbers(4).Order());
    }
}
