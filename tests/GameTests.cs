/*
 * Drives the example through Scene.Run one command line at a time, as a player and the physics
 * engine would, then checks the game through the stub engine's objects and the saved values. xUnit
 * makes a new instance for each test, so the constructor gives each test a rebuilt scene with no
 * saved values. The engine's state is static, which is why the tests run one at a time. Most tests
 * begin with Play. Counts of frames below add to its frames, and each frame is 0.02 s, so 50
 * frames make one second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, each on a fresh scene of the example with empty saved
// values, then the rules and branches that those rest on.
public class GameTests
{
	public GameTests() => Scene.Build();

	/// <summary>
	/// Asserts that each command prints nothing: an error line or a can't-read line fails the test
	/// here.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Assert.Equal("", Scene.Run(line));
	}

	/// <summary>
	/// The first component of that type on an active object, or null; prefabs are out of the scene,
	/// so after a restart this finds the live copy.
	/// </summary>
	static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
	static GameControler Game => Get<GameControler>();
	static PlayerControler Player => Get<PlayerControler>();
	static string Saved(string key) => ReadWriteFileText.GetStringFromPrefab(key);
	static string Label(string name) => Scene.Find(name).GetComponent<Text>().text;
	static float Emission(string particle) => Player.gameObject.GetComponentsInChildren<ParticleSystem>().First(p => p.name == particle).emissionRate;
	/// <summary>
	/// The first frame runs every script's Start, then ReStart begins a run and the second frame
	/// plays it, which already scores 1.
	/// </summary>
	static void Play() => Run("frames 1", "click GameControler.ReStart", "frames 1");

	[Fact]
	public void PlayStartsAFreshRun()
	{
		Run("save Defence.txt 2", "save Arise.txt 1");
		Play();
		// A whole run comes first (a coin, a death and the wait past game over), so the restart
		// has state to reset.
		Run("exit Player Coin", "frames 10", "hit Player Enemy", "frames 90", "click GameControler.ReStart");
		GameControler game = Game;
		Assert.True(game._IsPlay);
		Assert.Equal((0, "Score: 0", 0, "0"), (game._Score, game._lbScore.text, game._Coin, game._lbCoin.text));
		Assert.Equal(new[] { 0f, 20f, 40f }, game._ListBackground.Select(b => b.position.x));
		GameObject[] maps = GameObject.FindGameObjectsWithTag("Map");
		Assert.Equal(("MapInit(Clone)", 2), (maps[0].name, maps.Length));
		Assert.Equal(new[] { 0f, 10f }, maps.Select(m => m.transform.position.x));
		Assert.Equal((0f, -2f), (Player.transform.position.x, Player.transform.position.y));
		Assert.All(Get<UIManager>()._ListPanel.Take(3), p => Assert.False(p.activeSelf));
		AudioSource music = Get<BackgoundSoundControler>().audio;
		Assert.Equal(("music", true, true), (music.clip.name, music.loop, music.isPlaying));
		Assert.Equal(("2", "1"), (game._lbDefenceNum.text, game._lbAriseNum.text));
		Assert.True(AdMobAndroid.interstitialReady);
	}

	[Fact]
	public void EachPhysicsStepScoresOneOrTwoWhileSpinning()
	{
		Play();
		Run("frames 3", "click GameControler.Rotate", "frames 2");
		// Play's frame scores 1 and three more frames make 4; after Rotate, two frames add 2 each,
		// giving 8.
		Assert.Equal((8, "Score: 8"), (Game._Score, Game._lbScore.text));
	}

	[Fact]
	public void TapsOnTheRightJumpOnTheLeftSpinInTheTopThirdNothing()
	{
		Play();
		// The screen is 768 pixels high, so y 600 is in the top third, above 512; there the tap
		// leaves the hint up and the player still. Later, 1000 is right of the middle at 640 and
		// 100 is left of it.
		Run("tap 640 600", "frames 1");
		Assert.True(Game._Tuto.activeSelf);
		Assert.Equal(0, Player.rigidbody2D.velocity.y);
		Run("tap 1000 100", "frames 1");
		Assert.False(Game._Tuto.activeSelf);
		// 8 is the jump power set in Scene; the stub body adds a force straight to the velocity.
		Assert.Equal(8, Player.rigidbody2D.velocity.y);
		Run("tap 100 100", "frames 1");
		Assert.True(Player._IsRotate);
		Run("click GameControler.Rotate");
		Assert.False(Player._IsRotate);
	}

	[Fact]
	public void PlayerRunsRightWhileItSpins()
	{
		Play();
		Run("frames 1", "click GameControler.Rotate", "frames 20");
		Transform player = Player.transform;
		// 20 frames at 5 degrees give 100; 22 frames of running (Play's, the next one and these
		// 20) at 0.1 a frame give x 2.2 from 0.
		Assert.Equal(100, player.eulerAngles.z, 3);
		Assert.Equal(2.2f, player.position.x, 3);
		Assert.Equal(-2, player.position.y, 4);
	}

	[Fact]
	public void JumpIsOncePerLandingAndItsParticlesStopAfterAMoment()
	{
		Play();
		Run("click GameControler.Jump");
		Assert.Equal(200, Emission("partilcle"));
		// 21 frames are 0.42 s, by which time the particle is off again.
		Run("frames 21");
		Assert.Equal(0, Emission("partilcle"));
		Run("click GameControler.Jump");
		Assert.Equal(0, Emission("partilcle"));
		// A second jump waits for a landing, which the hit on Ground supplies.
		Run("hit Player Ground", "click GameControler.Jump");
		Assert.Equal(200, Emission("partilcle"));
	}

	[Fact]
	public void FallingBelowTheViewKills()
	{
		Play();
		// The limit for dying lies between these two heights, about the view's lower edge.
		Run("move Player 0 -4.9", "frames 1");
		Assert.False(Player._IsDie);
		Run("move Player 0 -5.1", "frames 1");
		Assert.True(Player._IsDie);
	}

	[Fact]
	public void LeavingMarkersChainsANewSectionAndRemovesTheLeftmost()
	{
		Play();
		Run("exit Player Init");
		GameObject[] maps = GameObject.FindGameObjectsWithTag("Map");
		GameObject added = maps[2];
		// The new section sits its own box width less 0.01 to the right: 19.99 for a width of 20,
		// or 23.99 for 24, whichever the game picked.
		Assert.Equal(added.GetComponent<BoxCollider2D>().size.x - 0.01f, added.transform.position.x, 4);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Init"));
		Run("exit Player Destroy");
		Assert.Equal(new[] { maps[1], added }, GameObject.FindGameObjectsWithTag("Map"));
	}

	[Fact]
	public void CoinsAreCollectedSpinAndFlyToAShieldedPlayer()
	{
		Run("save Defence.txt 1");
		Play();
		Run("exit Player Coin");
		Assert.Equal((1, "1"), (Game._Coin, Game._lbCoin.text));
		Assert.True(Player.audio.isPlaying);
		Transform coin = Scene.Find("Coin").transform;
		Run("click GameControler.UseDefence", "frames 1");
		// Find gives the first active Coin, here the coin of the section at 10, at 10 + 3 = 13;
		// the shield alone does not move it.
		Assert.Equal(13, coin.position.x);
		Run("move Coin 3 -2", "frames 1");
		// Placed near the shielded player, the coin is pulled to x 1 in one frame.
		Assert.Equal(1, coin.position.x, 3);
		Run("frames 85");
		// It does not spin during 85 frames (1.7 s), then it does within 20 more.
		Assert.Equal(0, coin.eulerAngles.y);
		Run("frames 20");
		Assert.True(coin.eulerAngles.y > 0);
	}

	[Fact]
	public void DeathBanksTheCoinsBreaksThePlayerAndShowsTheScore()
	{
		Run("save Coin.txt 120");
		Play();
		Run("exit Player Coin", "frames 4", "hit Player Enemy");
		PlayerControler player = Player;
		// The 120 saved plus the one coin give 121, banked at death.
		Assert.Equal(("121", false, true), (Saved(Data.linkCoin), Game._IsPlay, player._IsDie));
		Assert.NotNull(GameObject.FindGameObjectWithTag("Effect"));
		AudioSource sound = Get<BackgoundSoundControler>().audio;
		Assert.Equal(("death", false), (sound.clip.name, sound.loop));
		Assert.False(player.GetComponent<BoxCollider2D>().enabled);
		Assert.All(player.gameObject.GetComponentsInChildren<Transform>(), t => Assert.Equal(7, t.GetComponent<Rigidbody2D>().gravityScale));
		Assert.False(player.gameObject.GetComponentsInChildren<CircleCollider2D>().Single().isTrigger);
		Run("frames 84");
		// Game over shows between 84 and 86 frames after the death, from 1.68 to 1.72 s; by then
		// the player and the effect are gone.
		Assert.False(Get<UIManager>()._ListPanel[0].activeSelf);
		Run("frames 2");
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.Null(GameObject.FindGameObjectWithTag("Effect"));
		Assert.True(Get<UIManager>()._ListPanel[0].activeSelf);
		// Score 5 is Play's 1 plus the 4 frames before the death.
		Assert.Equal(("5", "5", "5"), (Label("lbOverScore"), Label("lbBestScore"), Saved(Data.linkScore)));
	}

	[Fact]
	public void BestScoreKeepsTheLargerOfSavedAndScored()
	{
		Run("save Score.txt 40");
		Play();
		Run("frames 3", "hit Player Enemy", "frames 90");
		// The score is 4 (Play's 1 and 3 frames); the saved 40 stays the best.
		Assert.Equal(("4", "40", "40"), (Label("lbOverScore"), Label("lbBestScore"), Saved(Data.linkScore)));
	}

	[Fact]
	public void PauseTogglesPlaySpriteAndMusicButNotOnceDead()
	{
		Play();
		Run("click GameControler.Pause", "frames 3");
		AudioSource music = Get<BackgoundSoundControler>().audio;
		// Paused frames score nothing, so the score stays at Play's 1.
		Assert.Equal((false, "play", false, 1), (Game._IsPlay, Game._ListImage[0].sprite.name, music.isPlaying, Game._Score));
		Run("click GameControler.Pause");
		Assert.Equal((true, "pause", true), (Game._IsPlay, Game._ListImage[0].sprite.name, music.isPlaying));
		Run("hit Player Enemy", "click GameControler.Pause");
		Assert.False(Game._IsPlay);
	}

	[Fact]
	public void ShieldSpendsOneAndStopsEnemiesForItsTime()
	{
		Run("save Defence.txt 2");
		Play();
		Run("click GameControler.UseDefence", "click GameControler.UseDefence");
		// Two uses in a row spend only one of the two shields.
		Assert.Equal(("1", "1", 5000f), (Game._lbDefenceNum.text, Saved(Data.linkDefence), Emission("partilcleDefence1")));
		Run("hit Player Enemy", "hit Player GroundAbove");
		Assert.False(Player._IsDie);
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Single(GameObject.FindGameObjectsWithTag("GroundAbove"));
		Run("frames 240");
		// 240 frames are 4.8 s and 250 are 5 s, so the first shield particle stops between them
		// and the second one takes over; 110 frames later both are off and a hit kills.
		Assert.Equal(5000, Emission("partilcleDefence1"));
		Run("frames 10");
		Assert.Equal((0f, 5000f, true), (Emission("partilcleDefence1"), Emission("partilcleDefence2"), Player._IsDefence));
		Run("frames 110");
		Assert.Equal((0f, false), (Emission("partilcleDefence2"), Player._IsDefence));
		Run("hit Player Enemy");
		Assert.True(Player._IsDie);
	}

	[Fact]
	public void NoShieldLeftDoesNothing()
	{
		Play();
		Run("click GameControler.UseDefence");
		Assert.False(Player._IsDefence);
	}

	[Fact]
	public void SaveMeSpendsAReviveAndGoesOnWithTheScore()
	{
		Run("save Arise.txt 1");
		Play();
		Run("frames 5", "hit Player Enemy", "click UIManager.ShowPopupSaveMe", "frames 84");
		GameObject saveMe = Get<UIManager>()._ListPanel[2];
		Assert.False(saveMe.activeSelf);
		Run("frames 2");
		Assert.Equal((true, "1"), (saveMe.activeSelf, Label("lbSaveMeArise")));
		Run("click GameControler.SaveMe", "frames 1");
		// Score 7: Play's 1, the 5 frames before the death and the frame after SaveMe.
		Assert.Equal(("0", true, false, 7), (Saved(Data.linkArise), Game._IsPlay, Player._IsDie, Game._Score));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Map").Length);
		Assert.False(saveMe.activeSelf);
	}

	[Fact]
	public void SaveMeWithNoReviveOpensTheShop()
	{
		Play();
		Run("hit Player Enemy", "click GameControler.SaveMe");
		Assert.True(Get<UIManager>()._ListPanel[3].activeSelf);
		Assert.True(Player._IsDie);
	}

	[Fact]
	public void ShopSellsForSavedCoinsAndSwitchesPages()
	{
		Run("save Coin.txt 1200");
		Play();
		Run("click UIManager.ShowPopupShop");
		ShopManager shop = Get<ShopManager>();
		Assert.Equal((false, "0", "0", "1200"), (Game._IsPlay, Label("lbShopDefence"), Label("lbShopArise"), Label("lbShopCoin")));
		Assert.All(shop._ListImageButton.Take(6), b => Assert.Equal("buy", b.sprite.name));
		Run("click ShopManager.BuyDefence", "click ShopManager.BuyArise", "click ShopManager.BuyPayer 2");
		// The three buys cost 450 of the 1200 coins, and one button turns to no-buy.
		Assert.Equal(("1", "1", "750", "2"), (Saved(Data.linkDefence), Saved(Data.linkArise), Saved(Data.linkCoin), Saved(Data.linkPlayer)));
		Assert.Equal(new[] { "buy", "buy", "buy", "buy", "buy", "noBuy" }, shop._ListImageButton.Take(6).Select(b => b.sprite.name));
		Assert.Equal("750", Label("lbShopCoin"));
		Run("click ShopManager.ChooseShop 1");
		Assert.Equal((false, true, "tabItems"), (shop._ListShop[0].activeSelf, shop._ListShop[1].activeSelf, shop._ListImageButton[6].sprite.name));
		Run("click UIManager.HidePopupShop");
		Assert.Equal((false, "1", "1"), (Get<UIManager>()._ListPanel[3].activeSelf, Game._lbDefenceNum.text, Game._lbAriseNum.text));
	}

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		Run("save Coin.txt 40");
		Play();
		Run("click UIManager.ShowPopupShop", "click ShopManager.BuyDefence", "click ShopManager.BuyPayer 1");
		// 40 coins buy nothing, so nothing is saved and the keys still read empty.
		Assert.Equal(("", "40", ""), (Saved(Data.linkDefence), Saved(Data.linkCoin), Saved(Data.linkPlayer)));
		Assert.Equal("noBuy", Get<ShopManager>()._ListImageButton[0].sprite.name);
	}

	[Fact]
	public void SavedValuesKeepAStringUnderItsKey()
	{
		Assert.Equal(string.Empty, ReadWriteFileText.GetStringFromPrefab(Data.linkCoin));
		ReadWriteFileText.SaveStringToPrefab(Data.linkCoin, "135");
		Assert.Equal("135", ReadWriteFileText.GetStringFromPrefab(Data.linkCoin));
	}

	[Fact]
	public void BackgroundsSlideAndLoopAndTheCameraFollows()
	{
		Play();
		Run("frames 50");
		Transform background = Scene.Find("Background0").transform, camera = Camera.main.transform;
		// 51 frames (Play's and these 50) at 0.04 a frame give -2.04; entering the looper moves
		// the background 60 ahead, to 57.96.
		Assert.Equal(-2.04, background.position.x, 3);
		Run("enter Background0 BGLooper");
		Assert.Equal(57.96, background.position.x, 3);
		Assert.Equal(5.1, camera.position.x, 3);
		Run("move Player 0 -2", "frames 1");
		Assert.Equal(5, camera.position.x, 3);
		Run("frames 30");
		Assert.Equal(Player.transform.position.x + 2.5, camera.position.x, 3);
	}

	[Fact]
	public void HazardsFallBreakAndTurn()
	{
		Play();
		Run("enter Enemy Player");
		Assert.Equal(0.5f, Scene.Find("Enemy").GetComponent<Rigidbody2D>().gravityScale);
		Run("enter EnemyChild Ground");
		Assert.Null(Scene.Find("EnemyChild").GetComponent<BoxCollider2D>());
		Assert.Equal(2, Scene.Find("Enemy").GetComponentsInChildren<BoxCollider2D>().Length);
		Run("enter Ground ObstructFall", "exit CleanUp ObssFall", "exit CleanUp Enemy");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "Ground", "ObssFall", "Enemy" }.Select(t => GameObject.FindGameObjectsWithTag(t).Length));
		Run("frames 50");
		// The obstacle turns at the same 0.04 a frame: 51 × 0.04 = 2.04 degrees.
		Assert.Equal(2.04, Scene.Find("Obstacle").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void EffectsTakeTheirSortingAndSoundsPlayAndStop()
	{
		Play();
		Run("hit Player Enemy", "frames 1");
		Renderer effect = GameObject.FindGameObjectWithTag("Effect").GetComponent<Renderer>();
		Assert.Equal(("Middleground", 4), (effect.sortingLayerName, effect.sortingOrder));
		BackgoundSoundControler sound = Get<BackgoundSoundControler>();
		sound.StopEffectSound();
		Assert.False(sound.audio.isPlaying);
		sound.PlayEffectSound(0, true);
		Assert.Equal(("music", true, true), (sound.audio.clip.name, sound.audio.loop, sound.audio.isPlaying));
	}

	[Fact]
	public void LayoutFitsTheScreen()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Run("frames 1");
		InterfaceControler layout = Get<InterfaceControler>();
		// At 1920 by 1080, the layout sizes and places the first rect, HUD's, and every text,
		// built at size 30, becomes 54.
		Assert.Equal("(1035, 199.69)", layout._ListRectTransform[0].sizeDelta.ToString());
		Assert.Equal("(0, 112.5)", layout._ListRectTransform[0].anchoredPosition.ToString());
		Assert.All(layout._listTextScore, t => Assert.Equal(54, t.fontSize));
		layout.ResizeSpriteToScreen(Scene.Find("Background0"));
		// 17.78 by 10 is the view's size: 10 high for orthographicSize 5, and 10 × 1920 / 1080
		// wide.
		Assert.Equal("(17.78, 10, 1)", Scene.Find("Background0").transform.localScale.ToString());
	}

	[Fact]
	public void TutorialCountsADemoScoreAndGivesBackTheStart()
	{
		Run("click AniEvent.StartGame", "frames 3");
		AniEvent tutorial = Get<AniEvent>();
		GameObject start = Get<UIManager>()._ListPanel[1];
		// Three frames of the demo count to 3; after HideTuto, a new start counts from 1 again.
		Assert.Equal((false, true, "Score: 3"), (start.activeSelf, tutorial.gameObject.activeSelf, Label("lbTutoScore")));
		Assert.True(tutorial.GetComponent<Animator>().bools["StartTuto"]);
		Run("click AniEvent.HideTuto");
		Assert.Equal((true, false, false), (start.activeSelf, tutorial.gameObject.activeSelf, tutorial.GetComponent<Animator>().bools["StartTuto"]));
		Run("click AniEvent.StartGame", "frames 1");
		Assert.Equal("Score: 1", Label("lbTutoScore"));
	}

	[Fact]
	public void AdsShowABannerAtStartAndAnInterstitialAtDeath()
	{
		Run("frames 1");
		// The first frame's Start sets up the ads; the stub's interstitial is ready at once, so
		// the death shows one.
		Assert.True(AdMobAndroid.initialised && AdMobAndroid.bannerShown);
		Run("click GameControler.ReStart", "frames 1", "hit Player Enemy");
		Assert.Equal(1, AdMobAndroid.interstitialsShown);
	}

	[Fact]
	public void EscapeOrExitQuits()
	{
		// The key counts for the next frame only.
		Run("key Escape", "frames 1");
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
		Run("click GameControler.Exit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void PointingFindsTheObjectUnderThePointer()
	{
		Play();
		Run("tap 870 230");
		// The raycast takes the smallest box holding the point, so the 1 by 1 coin wins over the
		// section's larger box; a point far above the view hits nothing.
		Assert.Equal("Coin", Game.GetGameObjectAtPossition().name);
		Run("tap 640 5000");
		Assert.Null(Game.GetGameObjectAtPossition());
	}
}
