/*
 * Runs the tile-tapping round. It builds seven rows of four tiles, with one black tile per row,
 * scrolls the rows down every frame, and recycles each row that leaves the screen back to the top
 * with a new row number and a reshuffled black column. Taps are raycast every frame and only count
 * on the row whose number equals nextRowNumberToTap. A black tap starts or continues the timer,
 * while a white tap or a black tile scrolling off untapped stops it. A missed black tile first
 * scrolls the rows back until its row is visible, then blinks, and blinkingDone leads to the
 * continue popup or to gameOver. Continues are paid with saved coins or a video and can be
 * followed by a fast auto-tapping skip phase; scores and lifetime counters live in PlayerPrefs and
 * are written at gameOver.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The grid has seven rows stacked upward and four columns spanning the full screen width; each
    /// tile is a quarter of the screen height, so four rows fit on screen at once.
    /// </summary>
    private const int GRID_HEIGHT_LENGHT = 7;
    private const int GRID_WIDTH_LENGHT = 4;

    //=============speed related=====================
    private const float MIN_SCROLLING_SPEED = 6f;
    /// <summary>
    /// Normal play speed in world units per second; checkForSpeedIncrease raises it by one per step
    /// and clamps it here.
    /// </summary>
    private const float MAX_SCROLLING_SPEED = 11f;
    private const float SCROLLING_SPEED_INCREMENT_VALUE = 1f;
    /// <summary>
    /// Tap interval between speed steps after any continue; before the first continue it is 20, set
    /// in Start.
    /// </summary>
    private const int PLAY_ON_SPEED_INCREASE_TILE_VALUE = 5;
    /// <summary>
    /// Speed used while skip mode auto-taps tiles, far above normal play.
    /// </summary>
    private const float SKIPPING_SCROLLING_SPEED = 40f;
    /// <summary>
    /// Once fewer than this many taps remain before the skip target, each auto-tap lowers the speed
    /// by skippingModeTimeDecrementor.
    /// </summary>
    private const int NUM_TILES_TO_START_REDUCING_SPEED_AT = 10;

    /// <summary>
    /// Continues allowed per round; checkForPlayOn ends the game once count_playOn reaches this.
    /// </summary>
    private const int MAX_PLAY_ON_COUNT = 3;
    private const int MIN_PLAY_ON_TILES_PASS = 100;
    /// <summary>
    /// Floor for the tap count used in the continue price, so short rounds still cost at least 100
    /// times the multiplier.
    /// </summary>
    private const int MIN_PLAY_ON_AMOUNT = 100;
    /// <summary>
    /// Negative scrolling speed, so scrollTile moves rows upward while rewinding to a missed tile.
    /// </summary>
    private const float REWIND_SPEED = -10f;
    /// <summary>
    /// Per-column and per-row nudge in world units that plotGrid adds to tile positions, leaving
    /// thin gaps between tiles.
    /// </summary>
    private const float BLACK_BORDER_OFFSET = 0.01f;

    /// <summary>
    /// False until the first black tap of the round, which starts the timer.
    /// </summary>
    private bool isLevelStarted = false;
    /// <summary>
    /// While true, Update scrolls rows and checks tiles; tap handling runs regardless.
    /// </summary>
    public bool isGameTimerRunning = false;

    public static float screenWidth_half = 0;
    public static float screenHeight_half = 0;

    private float tileWidth;
    private float tileHeight;

    private float tileWidth_half;
    private float tileHeight_half;

    /// <summary>
    /// World units per second the row parents move down; negative while rewinding.
    /// </summary>
    public float scrollingSpeed = 0f;
    /// <summary>
    /// Tap-count interval between speed steps: 20 at start, 5 after any continue.
    /// </summary>
    private float speedIncreaseTileValue;
    private float skippingModeTimeDecrementor;
	
	public Transform prefabTile;
    public Transform prefabArrow;
    /// <summary>
    /// Every tile of the grid in creation order; tiles are reused rather than removed, so after
    /// plotGrid it holds 7 × 4 = 28.
    /// </summary>
    public List<TileScript> arr_Tiles;
    /// <summary>
    /// Tiles of the row that has dropped a full tile height below the screen; once it holds four
    /// they are reset and lifted to the top together, then the pool is cleared.
    /// </summary>
    public List<TileScript> arr_TilesRecyclePool;

    /// <summary>
    /// Black tiles tapped this round, including auto-taps in skip mode; this is the round's score.
    /// </summary>
    public int count_tappedTile;
    /// <summary>
    /// Skip target as a total tap count, not a remaining amount; 0 means skip mode is off.
    /// </summary>
    private int numberOfTilesToSkip;

    //==============play on related==========
    private int count_playOn = 0;
    /// <summary>
    /// Set after a continue or at the end of a skip, so the next black tap restarts the stopped
    /// timer.
    /// </summary>
    private bool isPlayOn_enabled = false;

    //================score board related=====
    public int saved_highscore;
    private int saved_lastGameScore;
    /// <summary>
    /// Coin balance: grows by one per black tap and by the video reward, and is spent on continues;
    /// it is stored only when saveGameData runs.
    /// </summary>
    public int saved_totalPoints;
    private int saved_hitsOnWhiteTile;
    private int saved_grandTotalScore;
    private int saved_numOfSessionsPlayed;

    //============rewind related===============
    private float tileBottomBorderOffset_y;
    private bool isRewindingOn = false;
    /// <summary>
    /// The black tile that left the screen untapped; the rewind runs until its row is back in view.
    /// </summary>
    private TileScript missedBlackTile = null;
	
    private UIControllerScript uiController;

    /// <summary>
    /// Last row number handed out; it is static, so Start resets it. Rows are numbered 1, 2, 3 … in
    /// the order they are placed at the top.
    /// </summary>
    private static int globalRowNumber;
    /// <summary>
    /// The row whose tiles currently accept taps; it advances by one per black tap.
    /// </summary>
    private int nextRowNumberToTap = 1;

    /// <summary>
    /// One empty parent per row; moving a parent moves its four tiles together.
    /// </summary>
    List<GameObject> arr_parentObjectOfTiles;

    private Transform arrowTransform;

    //=============randomizing sprites related==
    public Sprite[] spriteNonVeg;
    public Sprite spriteVeg;
	
	public static int adCounter;

    /// <summary>
    /// Cached singleton; Instance falls back to a scene search when the cache is empty and returns
    /// null if no GameManager is in the scene.
    /// </summary>
    private static GameManager _instance;

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Sets up a round. Order matters: uiController must be fetched before updateHud, both lists
    /// must exist before plotGrid adds to them, and createArrow must run before plotGrid, because
    /// plotGrid ends by placing the arrow.
    /// </summary>
    void Start()
    {
        isLevelStarted = false;
		// Static, so it counts round starts across scene loads; checkForPlayOn uses it to space
		// out interstitials.
		adCounter++;
		
        // Half extents of the orthographic view in world units; tiles are a quarter of the full
        // width and height. Example: size 5 on 1080×1920 gives halves 2.8125 and 5, and tiles of
        // 1.40625 × 2.5.
        screenWidth_half = (Camera.main.orthographicSize * Screen.width / Screen.height);
        screenHeight_half = Camera.main.orthographicSize;
        tileWidth = screenWidth_half * 0.5f;
        tileHeight = screenHeight_half * 0.5f;
        tileWidth_half = tileWidth * 0.5f;
        tileHeight_half = tileHeight * 0.5f;

        count_tappedTile = 0;
        numberOfTilesToSkip = 0;

        speedIncreaseTileValue = 20f;
        skippingModeTimeDecrementor = 4f;
        isPlayOn_enabled = false;
        // A row is recycled only after its top edge is a full tile height below the screen bottom.
        tileBottomBorderOffset_y = tileHeight;
        isRewindingOn = false;

        missedBlackTile = null;
        uiController = GetComponent<UIControllerScript>();

        globalRowNumber = 0;
        nextRowNumberToTap = 1;

        // Stored counters are loaded before play because black taps add to saved_totalPoints.
        loadGameData();

        arr_Tiles = new List<TileScript>();
        arr_parentObjectOfTiles = new List<GameObject>();
        resetScrollingSpeed();
        createArrow();
        plotGrid();
        updateHud();
        
        InfinarioHelper.Instance.trackEvent("Game started.");
		AdmobHelper.Instance.bannerAdShow (OnLayer.INGAME);
		
		Application.targetFrameRate = 1000;
    }


    private void traceall(params float[] holder)
    {
        foreach (float a in holder)
        {
            Debug.Log("====="+a);
        }
        Debug.Log("=================================");
    }

    private void resetScrollingSpeed()
    {
        scrollingSpeed = MIN_SCROLLING_SPEED;
    }

    /// <summary>
    /// Taps are read every frame, even while the timer is stopped, so the first black tap and taps
    /// after a continue can restart it.
    /// </summary>
    void Update()
    {
        checkForTap();
        if (isGameTimerRunning)
        {
            gameTimer();
        }
    }

    /// <summary>
    /// Raises the speed by one whenever the tap count reaches a multiple of speedIncreaseTileValue,
    /// capped at the maximum and never during skip mode. Example: from 6 with a step of 20, taps
    /// 20, 40, 60, 80 and 100 give 7 to 11, after which it stays at 11.
    /// </summary>
    private void checkForSpeedIncrease()
    {
        if (count_tappedTile % speedIncreaseTileValue == 0 &&
            count_tappedTile > 0 && numberOfTilesToSkip == 0)
        {
            scrollingSpeed++;
            if (scrollingSpeed > MAX_SCROLLING_SPEED)
            {
                scrollingSpeed = MAX_SCROLLING_SPEED;
            }
            Debug.Log("after =======================speed : " + scrollingSpeed);
        }
    }

    /// <summary>
    /// Per-frame round logic: tile checks run first (skip auto-taps, leaving the screen,
    /// recycling), then every row parent scrolls.
    /// </summary>
    private void gameTimer()
    {
        foreach (TileScript tile in arr_Tiles)
        {
            if (numberOfTilesToSkip > 0)
            {
                skipModeFunctionality(tile);
            }
            checkIfTileGoesOut(tile);
        }

        bool isBlackTileInVisible = false;
        float missedBlackTileOffSetY = 0;
        foreach (GameObject localParentObject in arr_parentObjectOfTiles)
        {
            scrollTile(localParentObject.transform);
            // While rewinding, once the missed tile's row parent rises to the centre height of the
            // bottom screen row, all rows shift down by the overshoot so that parent sits exactly
            // at -screenHeight_half + tileHeight_half. Example: half height 5, tile 2.5 and parent
            // at -3.6 give an offset of 0.15, landing at -3.75.
            if (isRewindingOn)
            {
                if (missedBlackTile.transform.parent.position.y >= -screenHeight_half + tileHeight_half)
                {
                    missedBlackTileOffSetY = (screenHeight_half - tileHeight_half) + missedBlackTile.transform.parent.position.y;
                    isBlackTileInVisible = true;
                }
            }
        }
        // The miss only counts after the snap: the timer stops, the tile blinks, and the rewind
        // speed is replaced by the minimum.
        if (isBlackTileInVisible)
        {
            for(int i=0;i<arr_parentObjectOfTiles.Count;i++)
            {
                arr_parentObjectOfTiles[i].transform.Translate(new Vector3(0, -missedBlackTileOffSetY, 0));
            }
            wrongTileTappedOrMissed(missedBlackTile);
            stopRewind();
        }
    }

    /// <summary>
    /// Slows the skip as it nears its target: once fewer than ten taps remain, each auto-tap
    /// subtracts 4, floored at 0. Example: from 40, remaining counts 9 down to 1 give nine cuts,
    /// ending at 4 before stopSkipTile resets the speed to 6.
    /// </summary>
    private void skipModeSpeedControl()
    {
        int speedReductionBuffer = numberOfTilesToSkip - count_tappedTile;
        if (speedReductionBuffer < NUM_TILES_TO_START_REDUCING_SPEED_AT)
        {
            scrollingSpeed -= skippingModeTimeDecrementor;
            if (scrollingSpeed < 0f)
            {
                scrollingSpeed = 0f;
            }
        }
    }

    /// <summary>
    /// Auto-taps until count_tappedTile reaches the skip target, then ends skip mode;
    /// numberOfTilesToSkip is then 0, so later tiles in the same loop skip this call.
    /// </summary>
    private void skipModeFunctionality(TileScript tile)
    {
        if (count_tappedTile < numberOfTilesToSkip)
        {
            skipMode_checkTile(tile);
        }
        else
        {
            stopSkipTile();
        }
    }

    private void skipMode_checkTile(TileScript tile)
    {
        // A black tile is auto-tapped once its centre drops below the centre of the bottom screen
        // row. The row counter advances exactly as for a player tap, so normal tapping resumes on
        // the right row.
        if (tile.transform.position.y < -screenHeight_half + tileHeight_half)
        {
            if (tile.tag == "BlackTile")
            {
                if (!tile.isTapped)
                {
                    skipModeSpeedControl();
                    nextRowNumberToTap++;
                    tileTapped_Black(tile);
                }
            }
        }
    }

    private void startGameTimer()
    {
        isGameTimerRunning = true;
    }

    private void stopGameTimer()
    {
        isGameTimerRunning = false;
    }

    /// <summary>
    /// Counts a black tile only once: the isTapped guard prevents double counting from repeated
    /// taps or the skip loop. Each count also adds one coin.
    /// </summary>
    private void tileTapped_Black(TileScript tile)
    {
        if (!tile.isTapped)
        {
            tile.isTapped = true;
            tile.fadeOut();
            count_tappedTile++;
            saved_totalPoints++;

            updateHud();
            AudioHandler.Instance.playTileTapFx();

            checkForSpeedIncrease();
        }
    }

    /// <summary>
    /// Wrong tap: it adds to the lifetime white-hit total, whose achievements are reported on every
    /// hit from 50 and from 100 onward, then ends play like a miss.
    /// </summary>
    private void tileTapped_White(TileScript tile)
    {
        if (!tile.isTapped)
        {
            saved_hitsOnWhiteTile++;
            if (saved_hitsOnWhiteTile >= 50)
            {
                GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_TOO_OBVIOUS);
            }
            if (saved_hitsOnWhiteTile >= 100)
            {
                GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_SNAFU);
            }
            tile.isTapped = true;
            wrongTileTappedOrMissed(tile);
        }
    }

    /// <summary>
    /// Editor builds use the mouse; devices handle every touch that began this frame, so two
    /// fingers can produce two taps in one frame.
    /// </summary>
    private void checkForTap()
    {
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mouseLoc = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                tappedAtLocation(mouseLoc);
            }
        }
        else
        {
            for (var i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Vector3 fingerLoc = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    tappedAtLocation(fingerLoc);
                }
            }
        }
    }

    private void tappedAtLocation(Vector3 pos)
    {
        // A zero-direction raycast tests which 2D collider lies under the point.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
        if (hit)
        {
            if (hit.collider.tag == "BlackTile" || hit.collider.tag == "WhiteTile")
            {
                TileScript tileGettingHit = hit.transform.GetComponent<TileScript>();
                // Taps on any row other than the expected one are ignored, so tiles further up
                // cannot be tapped early.
                if (tileGettingHit.rowNumber == nextRowNumberToTap)
                {
                    if (hit.collider.tag == "BlackTile")
                    {
                        // The first black tap of a run, or the first after a continue or a skip,
                        // starts the timer; on this same tap the timer is already on, so the tap is
                        // counted too.
                        if (!isLevelStarted || isPlayOn_enabled)
                        {
                            isPlayOn_enabled = false;
                            isLevelStarted = true;
                            HideArrow();
                            uiController.hideStartText();
                            startGameTimer();
                        }
                        // During a blink or the continue popup the timer is off and
                        // isPlayOn_enabled is false, so black taps are ignored.
                        if (isGameTimerRunning)
                        {
                            nextRowNumberToTap++;
                            tileTapped_Black(tileGettingHit);
                        }                            
                    }else if (hit.collider.tag == "WhiteTile")
                    {
                        // White taps only count while the timer runs, so a white tap before the
                        // first black tap does nothing.
                        if (isGameTimerRunning)
                        {
                            tileTapped_White(tileGettingHit);
                        }
                    }

                }

            }
        }
    }

    /// <summary>
    /// Builds seven row parents from bottom to top; the first row's centre is 1.5 tile heights
    /// above the screen bottom. Example: half height 5 and tile height 2.5 give rows at -1.25, 1.25
    /// … up to 13.75, before the border nudges.
    /// </summary>
    private void plotGrid()
    {
        float tmpStartX = -screenWidth_half;
        float tmpStartY = -screenHeight_half;

        float tmpXPos = 0;
        float tmpYPos = 0;

        float extraOffsetForStartingFrom0 = tileHeight;

        for (int i = 0; i < GRID_HEIGHT_LENGHT; i++)
        {
            tmpYPos = tmpStartY + i * tileHeight + tileHeight_half + extraOffsetForStartingFrom0;

            // Column of this row's black tile, 0 to 3, since the upper bound is exclusive.
            int randomPos = UnityEngine.Random.Range(0, GRID_WIDTH_LENGHT);
            GameObject localParentObject = new GameObject();
            localParentObject.transform.position = new Vector3(0, tmpYPos, 0);

            // Row numbers start at 1 here, matching the initial nextRowNumberToTap.
            int localRowNumber = ++globalRowNumber;
            for (int j = 0; j < GRID_WIDTH_LENGHT; j++)
            {
                tmpXPos = tmpStartX + j * tileWidth + tileWidth_half;
                if (j == randomPos)
                {
                    // Row i, column j is nudged 0.01 × (j+1) right and 0.01 × (i+1) up, so
                    // neighbouring rows end up one tile height plus 0.01 apart.
                    plotTile(new Vector3(tmpXPos + BLACK_BORDER_OFFSET * (j+1), tmpYPos + BLACK_BORDER_OFFSET * (i + 1), 0), TileType.BLACK, localParentObject.transform,localRowNumber);
                }
                else
                {
                    plotTile(new Vector3(tmpXPos + BLACK_BORDER_OFFSET * (j + 1), tmpYPos + BLACK_BORDER_OFFSET * (i + 1), 0), TileType.WHITE, localParentObject.transform,localRowNumber);
                }
            }
            arr_parentObjectOfTiles.Add(localParentObject);
        }
        placeArrowOnCurrentTile();
    }

    private void plotTile(Vector3 pos, TileType type,Transform parent,int rowNum)
    {
        Transform tileInstance = (Transform)Instantiate(prefabTile, pos, Quaternion.identity);
        tileInstance.transform.parent = parent;
        // Stretches the tile to exactly one grid cell; the z scale is 0.
        tileInstance.localScale = new Vector3(tileWidth, tileHeight, 0);
        TileScript tileScript = tileInstance.GetComponent<TileScript>();

        if (type == TileType.BLACK)
        {
			tileScript.imageTransform.GetComponent<SpriteRenderer>().sprite = spriteVeg;
        }
        else
        {
			// spriteNonVeg needs at least one sprite, otherwise this index is out of range.
			int numToPick = UnityEngine.Random.Range(0,spriteNonVeg.Length);
			Sprite pickedSprite = spriteNonVeg[numToPick];
			tileScript.imageTransform.GetComponent<SpriteRenderer>().sprite = pickedSprite;
        }
        // Sets the image's scale to the first child's scale divided by the cell size, offsetting
        // the stretch applied to the tile above.
        tileScript.imageTransform.localScale = new Vector3(tileInstance.GetChild(0).localScale.x / tileWidth, tileInstance.GetChild(0).localScale.y / tileHeight, 0);
        tileScript.setVariables(type);
        tileScript.setRowNumber(rowNum);
        arr_Tiles.Add(tileScript);
    }

    /// <summary>
    /// The arrow is spawned once per round and parked out of view until placeArrowOnCurrentTile
    /// moves it.
    /// </summary>
    private void createArrow()
    {
       arrowTransform = (Transform)Instantiate(prefabArrow, new Vector3(0, 0, 0), Quaternion.identity);
        HideArrow();
    }

    /// <summary>
    /// Puts the arrow on the black tile of the row to tap next. The arrow is not parented to the
    /// row, so it is only shown while the rows stand still and is hidden by the first black tap.
    /// </summary>
    private void placeArrowOnCurrentTile()
    {
        for(int i = 0; i < arr_Tiles.Count; i++)
        {
            TileScript localTileScript = arr_Tiles[i];

            if (localTileScript.tileType == TileType.BLACK &&
                localTileScript.rowNumber == nextRowNumberToTap)
            {
                showArrowAt(localTileScript.transform.position);
                break;
            }
        }
    }

    private void showArrowAt(Vector3 pos)
    {
        arrowTransform.position = pos;
    }

    /// <summary>
    /// Parks the arrow at y -15, which stays off screen as long as the camera's orthographic size
    /// is below 15.
    /// </summary>
    private void HideArrow()
    {
        arrowTransform.position = new Vector3(0, -15, 0);
    }

    private void scrollTile(Transform tile)
    {
        tile.gameObject.transform.Translate(0, -scrollingSpeed * Time.deltaTime  , 0);
    }

    /// <summary>
    /// Lifts the recycled row by one full cycle of seven rows; the extra 0.07 is the 7 × 0.01
    /// border nudges, which keeps the spacing unchanged. Example: tile height 2.5 moves it 17.57,
    /// to one row above the current highest row.
    /// </summary>
    private void rePlotAsFreshTiles()
    {
        // All four pooled tiles share this parent, so moving the first tile's parent moves the
        // whole row.
        arr_TilesRecyclePool[0].transform.parent.Translate(new Vector3(0, GRID_HEIGHT_LENGHT * tileHeight + 0.07f, 0));
        arr_TilesRecyclePool.Clear();
    }

    /// <summary>
    /// An untapped black tile leaving the screen starts the rewind; the miss itself is handled once
    /// its row is visible again.
    /// </summary>
    private void checkForGameOver(TileScript tile)
    {
        if (tile.tileType == TileType.BLACK &&
            !tile.isTapped)
        { 
            missedBlackTile = tile;
            startRewindTillTileVisible();
        }
    }

    private void startRewindTillTileVisible()
    {
        isRewindingOn = true;
        scrollingSpeed = REWIND_SPEED;
    }

    private void stopRewind()
    {
        isRewindingOn = false;
        resetScrollingSpeed();
    }

    /// <summary>
    /// Stops play and passes this manager to the tile's blink; blinkingDone continues the
    /// end-of-miss flow.
    /// </summary>
    private void wrongTileTappedOrMissed(TileScript tile)
    {
        stopGameTimer();        
        tile.blink(this);
    }

    public void blinkingDone()
    {
        checkForPlayOn();
    }

    /// <summary>
    /// Records the run's score and highscore, then offers a continue while fewer than three have
    /// been used; otherwise it ends the game.
    /// </summary>
    private void checkForPlayOn()
    {
        saved_lastGameScore = count_tappedTile;

        checkForHighscore();
        
		// adCounter is incremented in Start, so if nothing else changes it, the interstitial shows
		// on misses in rounds 3, 6, 9 and so on.
		if(adCounter % 3 == 0){
			CustomAdMediationHelper.Instance.showInterstitial();
		}
		
		stopGameTimer();
        if (count_playOn < MAX_PLAY_ON_COUNT)
        {
            //show play popup
            uiController.show_playOnPopup();
        }
        else
        {
            gameOver();
        }
    }

    /// <summary>
    /// New highscores are reported to the leaderboard and analytics immediately, before the score
    /// is saved.
    /// </summary>
    private void checkForHighscore()
    {
        if (count_tappedTile > saved_highscore)
        {
            saved_highscore = count_tappedTile;
            GoogleLeaderboardHelper.Instance.reportScoreToLeaderboard(count_tappedTile);
            InfinarioHelper.Instance.updateHighscoreAttribute(count_tappedTile);
        }
    }

    public void endGameCallback()
    {
        AudioHandler.Instance.playButtonFx();
        gameOver();
    }

    public void watchVideo_yes_callback()
    {
        AudioHandler.Instance.playButtonFx();
        uiController.playVideo();
    }

    public void watchVideo_no_callback()
    {
        AudioHandler.Instance.playButtonFx();
        uiController.hide_WatchVideoPopup();
    }
    /// <summary>
    /// Runs from gameOver after this round has been added to the lifetime totals; each report is
    /// sent again every time its threshold still holds.
    /// </summary>
    private void checkForAchievements()
    {
        Debug.Log("play on count : " + count_playOn);
        if (saved_numOfSessionsPlayed >= 30)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_DEVOTED_TO_THE_CAUSE);
        }
        if (saved_grandTotalScore >= 5000)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_NIRVANA);
        }
        if (count_tappedTile >= 300)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_STEAK_HATER);
        }
        if (count_tappedTile >= 1000)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_ULTIMATE_STEAK_HATER);
        }
        if (count_tappedTile == 1)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_WHAT_A_WASTE);
        }
        if (count_tappedTile >= 2000)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_MAGNUM_OPUS);
        }
        if (count_tappedTile >= 400 &&
            count_playOn == 0)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_ONE_HIT_WONDER);
        }
    }
    /// <summary>
    /// Ends the round. Lifetime totals are updated before the achievement check so it sees this
    /// round, then everything is saved before the game-over scene loads and reads it back.
    /// </summary>
    private void gameOver()
    {
        InfinarioHelper.Instance.trackEvent("Total number of playons in session : " + count_playOn);
        checkForHighscore();

        saved_numOfSessionsPlayed++;

        saved_grandTotalScore += count_tappedTile;

        checkForAchievements();

        saveGameData();

        stopGameTimer();
        
        AdmobHelper.Instance.bannerAdHide(OnLayer.INGAME);
        SceneLoader.LoadScene_GameOver();
    }

    /// <summary>
    /// totalTileHeight is the height of the tile's top edge above the screen bottom. Below 0 the
    /// tile is fully off screen; below minus one tile height its row goes to the recycle pool.
    /// Example: half height 5, tile 2.5 and centre y -9 give -2.75, past -2.5.
    /// </summary>
    private void checkIfTileGoesOut(TileScript tile)
    {
        float totalTileHeight = tile.transform.position.y + tileHeight_half + screenHeight_half;
        if (totalTileHeight < 0)
        {
            checkForGameOver(tile);
            if (totalTileHeight < (-tileBottomBorderOffset_y))
            {
                arr_TilesRecyclePool.Add(tile);
            }
            // The four tiles of a row share one height, so they join the pool in the same frame
            // and the fourth triggers the recycle. The order reset, shuffle, lift keeps the swaps
            // inside the row before the whole row moves.
            if (arr_TilesRecyclePool.Count == GRID_WIDTH_LENGHT)
            {
                resetTiles();
                shuffleTiles();
                rePlotAsFreshTiles();
            }
        }
    }

    /// <summary>
    /// Gives the recycled row the next row number and clears its tile state, making it the newest
    /// row.
    /// </summary>
    private void resetTiles()
    {
        int localRowNumber = ++globalRowNumber;
        for (int i = 0; i < arr_TilesRecyclePool.Count; i++)
        {
            TileScript localTileScript = arr_TilesRecyclePool[i];
            localTileScript.resetTileData();
            localTileScript.setRowNumber(localRowNumber);
        }
    }

    /// <summary>
    /// Moves the black tile to a random column by swapping its world position with a random pooled
    /// tile, possibly itself. Example: black at index 2 and a roll of 0 exchange the positions of
    /// tiles 0 and 2.
    /// </summary>
    private void shuffleTiles()
    {
        //find black tile
        for (int i = 0; i < arr_TilesRecyclePool.Count; i++)
        {
            TileScript localTileScript = arr_TilesRecyclePool[i];
            if (localTileScript.tileType == TileType.BLACK)
            {
                int randomNum = UnityEngine.Random.Range(0, arr_TilesRecyclePool.Count);
                swapPositions(i, randomNum, arr_TilesRecyclePool);
                break;
            }
        }
    }

    private void swapPositions(int i,int j,List<TileScript> arrayList)
    {
        Vector3 tmpVect = arrayList[i].transform.position;
        arrayList[i].transform.position = arrayList[j].transform.position;
        arrayList[j].transform.position = tmpVect;
    }

    //============play with time functionality==============
    public void startSkipTile(int num)
    {
        // Starts skip mode: num is the total tap count to reach. Rows scroll at 40,
        // skipMode_checkTile auto-taps each black tile, and stopSkipTile then halts the timer so
        // the player restarts with a tap.
        numberOfTilesToSkip = num;
        scrollingSpeed = SKIPPING_SCROLLING_SPEED;
        startGameTimer();
    }

    /// <summary>
    /// Continue price: the round's tap count, at least 100, times 2 for the first continue, 4 for
    /// the second and 8 for the third. Example: 250 taps on the second continue costs 1000; 40 taps
    /// on the first costs 200.
    /// </summary>
    public int calculatePointsRequiredToPlayOn()
    {
        int locPointsRequiredToPlayOn = 0;
        if (count_tappedTile < MIN_PLAY_ON_AMOUNT)
        {
            locPointsRequiredToPlayOn = MIN_PLAY_ON_AMOUNT;
        }
        else
        {
            locPointsRequiredToPlayOn = count_tappedTile;
        }

        switch (count_playOn)
        {
            case 0:
                locPointsRequiredToPlayOn *= 2;//2x
                break;
            case 1:
                locPointsRequiredToPlayOn *= 4;//4x
                break;
            case 2:
                locPointsRequiredToPlayOn *= 8;//8x
                break;
            default:
                locPointsRequiredToPlayOn *= 2;
                break;
        }
        return locPointsRequiredToPlayOn;
    }

    /// <summary>
    /// Pays for the continue from saved coins when the balance covers it; otherwise it offers the
    /// watch-video popup.
    /// </summary>
    public void playOn_btnCallback()
    {
        AudioHandler.Instance.playButtonFx();
        int locPointsRequiredToPlayOn = calculatePointsRequiredToPlayOn();

        if (saved_totalPoints >= locPointsRequiredToPlayOn)
        {
            saved_totalPoints -= locPointsRequiredToPlayOn;
            playOn();
        }
        else
        {
            uiController.show_WatchVideoPopup();
        }
    }

    /// <summary>
    /// Continue granted after a video, at no coin cost.
    /// </summary>
    public void videoCallback()
    {
        playOn();
    }

    /// <summary>
    /// Prepares a continue without moving any rows. The timer stays off and the next black tap
    /// restarts it; speed steps then come every five taps from the minimum speed, and the arrow
    /// marks the row to tap.
    /// </summary>
    private void playOn()
    {
        InfinarioHelper.Instance.trackEvent("PlayOn clicked.");
        uiController.hide_playOnPopup();
        stopGameTimer();
        isPlayOn_enabled = true;
        speedIncreaseTileValue = PLAY_ON_SPEED_INCREASE_TILE_VALUE;
        resetScrollingSpeed();
        count_playOn++;
        placeArrowOnCurrentTile();
    }

    /// <summary>
    /// Ends skip mode with the timer stopped and the play-on flag set, so the player resumes with a
    /// black tap at the minimum speed.
    /// </summary>
    private void stopSkipTile()
    {
        numberOfTilesToSkip = 0;
        isPlayOn_enabled = true;
        stopGameTimer();
        resetScrollingSpeed();
    }

    //===========data saving loading updating==========
    private void resetGameData()
    {
        // Writes zero to each counter that loadGameData and saveGameData use.
        PlayerPrefs.SetInt("saved_highscore", 0);
        PlayerPrefs.SetInt("saved_lastGameScore", 0);
        PlayerPrefs.SetInt("saved_totalPoints", 0);
        PlayerPrefs.SetInt("saved_hitsOnWhiteTile", 0);
        PlayerPrefs.SetInt("saved_grandTotalScore", 0);
        PlayerPrefs.SetInt("saved_numOfSessionsPlayed", 0);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for missing keys, so a first run starts every counter at 0.
    /// </summary>
    private void loadGameData()
    {
        saved_highscore = PlayerPrefs.GetInt("saved_highscore");
        saved_lastGameScore = PlayerPrefs.GetInt("saved_lastGameScore");
        saved_totalPoints = PlayerPrefs.GetInt("saved_totalPoints");
        saved_hitsOnWhiteTile = PlayerPrefs.GetInt("saved_hitsOnWhiteTile", 0);
        saved_grandTotalScore = PlayerPrefs.GetInt("saved_grandTotalScore", 0);
        saved_numOfSessionsPlayed = PlayerPrefs.GetInt("saved_numOfSessionsPlayed", 0);
    }

    /// <summary>
    /// GameOver reads back the highscore, last score and coin keys written here.
    /// </summary>
    private void saveGameData()
    {
        PlayerPrefs.SetInt("saved_highscore", saved_highscore);
        PlayerPrefs.SetInt("saved_lastGameScore", saved_lastGameScore);
        PlayerPrefs.SetInt("saved_totalPoints", saved_totalPoints);
        PlayerPrefs.SetInt("saved_hitsOnWhiteTile", saved_hitsOnWhiteTile);
        PlayerPrefs.SetInt("saved_grandTotalScore", saved_grandTotalScore);
        PlayerPrefs.SetInt("saved_numOfSessionsPlayed", saved_numOfSessionsPlayed);
        Debug.Log("=====saved_hitsOnWhiteTile : " + saved_hitsOnWhiteTile);
        Debug.Log("=====saved_grandTotalScore : " + saved_grandTotalScore);
        Debug.Log("=====saved_numOfSessionsPlayed : " + saved_numOfSessionsPlayed);
    }

    private void updateHud()
    {
        uiController.updateScore(count_tappedTile);
    }

    /// <summary>
    /// Adds the video coin reward; the balance is stored with the other data at gameOver.
    /// </summary>
    public void awardCoinsOnWatchingVideos()
    {
        InfinarioHelper.Instance.trackEvent("video ad seen.");
        saved_totalPoints += Constants.COINS_AWARDED_ON_WATCHING_VIDEO;
        uiController.updateTotalSavedPointsOnUI();
        checkForAchievements_watchVideoAdd();
    }

    /// <summary>
    /// Keeps its own lifetime view count in PlayerPrefs and saves it immediately; the achievements
    /// fire only on exactly the 10th and 25th view.
    /// </summary>
    private void checkForAchievements_watchVideoAdd()
    {
        int numTimesAdSeen = PlayerPrefs.GetInt("saved_videoAdSeenCount");
        numTimesAdSeen++;
        if(numTimesAdSeen == 25)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_HELPING_THE_DEV_II);
        }else if(numTimesAdSeen == 10)
        {
            GoogleLeaderboardHelper.Instance.reportAchievement(GoogleLeaderboardHelper.KEY_HELPING_THE_DEV_I);
        }
        PlayerPrefs.SetInt("saved_videoAdSeenCount",numTimesAdSeen);
    }
}
