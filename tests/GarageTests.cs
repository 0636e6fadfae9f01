/*
 * Drives the garage through the player's clicks and swipes. It checks the shown cars, their
 * prices, buying with coins and gems, the info panel, the video reward and the return to the start
 * screen. Each test starts the game through Play and reads saved values back through Saver, so the
 * assertions cover both the screen and what was stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    [Fact]
    public void TheGarageShowsBuysAndChangesCars()
    {
        Play.NewPrefs();
        // The coins are written to the fresh prefs file before Start loads it, so the garage opens
        // with 1000 coins.
        Saver.SetCoin(1000);
        Play.Start(PlayerPrefs.FilePath);
        Play.View<UIStart>().OnClickGarage();
        Engine.Step(0.5f);
        Spawner spawner = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>();
        UISelectCar garage = Play.View<UISelectCar>();
        Assert.True(spawner.Garage.gameObject.activeSelf);
        Assert.True(spawner.Camera.activeSelf);
        // Five cars are shown. Car 0 gets its own material, while car 1 shows the lock material
        // because it is not owned.
        Assert.Equal(5, spawner.Garage.GarageGrid.childCount);
        Assert.Equal("Car0", Play.Find(spawner.Garage.GarageGrid.GetChild(0), "Mesh").GetComponent<MeshRenderer>().material.name);
        Assert.Same(spawner.Garage.mat_car_lock, Play.Find(spawner.Garage.GarageGrid.GetChild(1), "Mesh").GetComponent<MeshRenderer>().material);
        Assert.Equal("1000", garage.text_coins.text);
        Assert.Equal("bg_garage", Game.Instance.gameObject.GetComponents<AudioSource>()[0].clip.name);
        Assert.False(Play.View<UIStart>().gameObject.activeSelf);

        // Passing false moves from car 0 to car 1, whose price of 600 is shown on the buy button.
        garage.OnClickChangeCar(false);
        Assert.Equal(1, garage.CurShowCarID);
        Assert.True(garage.BuyBtn.activeSelf);
        Assert.Equal("600", Play.Find(garage.BuyBtn.transform, "text").GetComponent<Text>().text);
        Engine.Step(0.4f);
        // A touch from x 300 to x 200 is a leftward swipe, which moves the shown car from 1 to 2.
        Engine.SetTouch(TouchPhase.Began, new Vector2(300, 0));
        Engine.Step(0.02f);
        Engine.SetTouch(TouchPhase.Ended, new Vector2(200, 0));
        Engine.Step(0.4f);
        Assert.Equal(2, garage.CurShowCarID);
        Assert.Equal("img_gem", Play.Find(garage.BuyBtn.transform, "coinImg").GetComponent<Image>().overrideSprite.name);

        // Car 2 is priced in gems and none are held, so confirming leads to the shortage tip and
        // the car stays unowned.
        garage.OnClickBuyCar();
        Engine.Step(0.1f);
        Play.Sure();
        Assert.StartsWith("钻石不足", Play.TipText());
        Assert.False(Saver.GetCarOwn(2));

        garage.OnClickChangeCar(true);
        Engine.Step(0.4f);
        // Buying car 1 takes 600 of the 1000 coins, leaving 400. It also makes car 1 the current
        // car and counts one towards the GetCar task.
        garage.OnClickBuyCar();
        Engine.Step(0.1f);
        Play.Sure();
        Engine.Step(0.1f);
        Assert.Equal(400, Saver.GetCoin());
        Assert.True(Saver.GetCarOwn(1));
        Assert.Equal(1, Saver.GetCurrentCarID());
        Assert.False(garage.BuyBtn.activeSelf);
        Assert.Equal(1, Saver.GetEachTaskProgress("GetCar"));
        Assert.Equal("400", garage.text_coins.text);

        // Sending the same event with the same car twice opens the info panel, then shuts it.
        MVC.SendEvent("E_ShowCarInfo", 1);
        Assert.True(garage.CarInfo.activeSelf);
        Assert.Equal("汽车等级：B", garage.txt_CarInfo.text);
        MVC.SendEvent("E_ShowCarInfo", 1);
        Assert.False(garage.CarInfo.activeSelf);

        // The shop video callback grants 5 gems and counts one video.
        Scenes.SDK.VideoBack("shop");
        Engine.Step(2f);
        Assert.Equal(5, Saver.GetGem());
        Assert.Equal(1, Saver.GetVideoNum());

        garage.OnClickBack();
        Engine.Step(0.5f);
        Assert.False(spawner.Garage.gameObject.activeSelf);
        Assert.False(garage.gameObject.activeSelf);
        Assert.True(Play.View<UIStart>().gameObject.activeSelf);
        // The player's car takes the material of the newly chosen car 1.
        Assert.Equal("Car1", Play.Find(spawner.player, "car").GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void CarsWrapAroundAndThePriceSignPicksTheCurrency()
    {
        Play.Start();
        Play.View<UIStart>().OnClickGarage();
        UISelectCar garage = Play.View<UISelectCar>();
        // With five cars, setting the index to -1 wraps to 4, and setting it to 5 wraps to 0.
        garage.CurShowCarID = -1;
        Assert.Equal(4, garage.CurShowCarID);
        Assert.Equal("img_gem", Play.Find(garage.BuyBtn.transform, "coinImg").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("180", Play.Find(garage.BuyBtn.transform, "text").GetComponent<Text>().text);
        garage.CurShowCarID = 5;
        Assert.Equal(0, garage.CurShowCarID);
        // Car 0 is owned from the start, so no buy button shows for it.
        Assert.False(garage.BuyBtn.activeSelf);
        garage.CurShowCarID = 3;
        // Car 3 is priced at 1800 in coins, unlike car 4 at 180 in gems, and the button icon
        // follows the currency.
        Assert.Equal("img_coin", Play.Find(garage.BuyBtn.transform, "coinImg").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("1800", Play.Find(garage.BuyBtn.transform, "text").GetComponent<Text>().text);
    }
}
