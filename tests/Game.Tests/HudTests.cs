/*
 * Checks the resource display after the welcome tutorial has been played. When an option changes
 * resources, plus or minus signs float up and then fade away. Resource icons turn green or red
 * with the amount held, and the road bar fills as districts grow once the mall is colonized.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    public HudTests()
    {
        Tutorial();
    }

    static Image Named(string name)
    {
        return Engine.World().First(go => go.name == name).GetComponent<Image>();
    }

    static int Signs()
    {
        return Engine.World().Count(go => go.GetComponent<PlusMinusSign>() != null);
    }

    [Fact]
    public void ResourceChangesFloatSignsThatFadeAway()
    {
        Event gift = new Event("event.picnic_basket");
        gift.options.Add(new Option("event.nice_snack", 0, 0, 0, 2));
        MakeCurrent(gift);
        // Waiting first shows that putting the event on screen makes no sign by itself. Only the
        // click then has to create at least one within a tenth of a second.
        Engine.RunSeconds(1.5f);
        Assert.Equal(0, Signs());
        Player.Click(Find("A nice snack!"));
        Engine.RunSeconds(0.1f);
        Assert.True(Signs() > 0);
        Engine.RunSeconds(3f);
        Assert.Equal(0, Signs());
    }

    [Fact]
    public void ResourceIconsTurnRedWhenLow()
    {
        Image food = Named("FoodIcon");
        Rm.food = 20;
        GameManager.AtualizaResources(false);
        Assert.Equal(Color.green, food.color);
        Rm.food = 2;
        GameManager.AtualizaResources(false);
        Assert.Equal(Color.red, food.color);
    }

    [Fact]
    public void TheRoadFillsAsTheDistrictsGrowOnceTheMallIsOurs()
    {
        Image road = Named("RoadFill");
        // A forest at level 12 still leaves the road empty for a day. The same day's update fills
        // it only after the mall is marked colonized.
        ForestArea.instance.level = 12;
        PlayDays(1);
        Assert.Equal(0f, road.fillAmount);
        MallArea.instance.colonized = true;
        PlayDays(1);
        Assert.Equal(17f / 48f, road.fillAmount, 3);
        Assert.Contains(Engine.World(), go => go.GetComponent<PlusMinusSign>() != null && go.GetComponent<PlusMinusSign>().up);
    }
}
