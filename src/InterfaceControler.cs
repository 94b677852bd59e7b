/*
 * Scales a UI laid out for a 1280x768 reference screen to the actual screen, once at Start.
 * ConvertUI maps each reference size or anchor offset by separate x and y ratios. DrawPanel,
 * DrawImage and DrawButton apply fixed reference values to entries of _ListRectTransform by index,
 * and DrawText multiplies the first 22 font sizes by screen height over 600. The indexes must
 * match the list order set in the inspector, which needs at least 36 rect transforms and 22 texts.
 * ResizeSpriteToScreen stretches a sprite to fill an orthographic camera view.
 */
using UnityEngine;
using System.Collections.Generic;

public class InterfaceControler : MonoBehaviour
{

    public List<GameObject> _ListGame;
	public List<UnityEngine.UI.Text> _listTextScore;
    /// <summary>
    /// Cached once in Start, so every conversion uses the same screen size even if the window later
    /// changes.
    /// </summary>
    private float _screenWidth = 0;
    private float _screenHeight = 0;
    public List<RectTransform> _ListRectTransform = new List<RectTransform>();

    // Use this for initialization
    void Start()
    {
        _screenWidth = Screen.width;
        _screenHeight = Screen.height;
        DrawPanel();
        DrawImage();
        DrawButton();
        DrawText();
    }
    /// <summary>
    /// Each axis is scaled on its own; e.g. on 1920x1080, (690, 142) becomes (1035, 199.69), and on
    /// 1024x768 a 198-wide button becomes 158.4 wide while its height stays the same.
    /// </summary>
    private Vector2 ConvertUI(Vector2 vec)
    {

        return new Vector2(_screenWidth * vec.x / 1280.0f, _screenHeight * vec.y / 768.0f);
    }

    void DrawGameObject()
    {
        ResizeSpriteToScreen(_ListGame[0]);
    }

    void DrawImage()
    {
        // Entries 0 and 1 are centred horizontally, at reference heights 80 and 145.
        _ListRectTransform[0].sizeDelta = ConvertUI(new Vector2(690, 142));
        _ListRectTransform[0].anchoredPosition = ConvertUI(new Vector2(0, 80));

        _ListRectTransform[1].sizeDelta = ConvertUI(new Vector2(533, 132));
        _ListRectTransform[1].anchoredPosition = ConvertUI(new Vector2(0, 145));
    }

    void DrawButton()
    {
        // Entries 2 and 5 share one size and stack vertically, at y -150 and -40.
        _ListRectTransform[2].sizeDelta = ConvertUI(new Vector2(198.00002f, 165));
        _ListRectTransform[5].sizeDelta = ConvertUI(new Vector2(198.00002f, 165));

        _ListRectTransform[2].anchoredPosition = ConvertUI(new Vector2(0, -150));
        _ListRectTransform[5].anchoredPosition = ConvertUI(new Vector2(0, -40));

        // Vector2 is a struct, so the chained assignment gives all eight entries their own copy of
        // the converted 144x120 size.
        _ListRectTransform[3].sizeDelta = _ListRectTransform[4].sizeDelta = _ListRectTransform[6].sizeDelta = _ListRectTransform[7].sizeDelta =
        _ListRectTransform[8].sizeDelta = _ListRectTransform[10].sizeDelta = _ListRectTransform[11].sizeDelta = _ListRectTransform[9].sizeDelta = ConvertUI(new Vector2(144, 120));

        // Each pair shares one offset, mirrored at x -540 and 540 on the same height.
        _ListRectTransform[3].anchoredPosition = _ListRectTransform[8].anchoredPosition = ConvertUI(new Vector2(-540, -278));
        _ListRectTransform[4].anchoredPosition = _ListRectTransform[9].anchoredPosition = ConvertUI(new Vector2(540, -278));

        _ListRectTransform[6].anchoredPosition = ConvertUI(new Vector2(-230, -45));
        _ListRectTransform[7].anchoredPosition = ConvertUI(new Vector2(230, -45));

        _ListRectTransform[10].anchoredPosition = ConvertUI(new Vector2(540, 278));

        // Entries 13, 35 and 14 share a size, but only 35 and 14 are moved, so 13 keeps its
        // inspector position.
        _ListRectTransform[13].sizeDelta = _ListRectTransform[35].sizeDelta = _ListRectTransform[14].sizeDelta = ConvertUI(new Vector2(230, 66));

        _ListRectTransform[35].anchoredPosition = ConvertUI(new Vector2(0, 100));
        _ListRectTransform[14].anchoredPosition = ConvertUI(new Vector2(0, -100));

        _ListRectTransform[15].sizeDelta = _ListRectTransform[16].sizeDelta = ConvertUI(new Vector2(75, 75));
        _ListRectTransform[17].sizeDelta = ConvertUI(new Vector2(350, 150));

        _ListRectTransform[15].anchoredPosition = ConvertUI(new Vector2(-80, 17));
        _ListRectTransform[16].anchoredPosition = ConvertUI(new Vector2(80, 17));
        _ListRectTransform[17].anchoredPosition = ConvertUI(new Vector2(175, -75));

        _ListRectTransform[18].sizeDelta = ConvertUI(new Vector2(106, 106));
        _ListRectTransform[18].anchoredPosition = ConvertUI(new Vector2(-100, -100));

        _ListRectTransform[19].sizeDelta = ConvertUI(new Vector2(250, 80));
        _ListRectTransform[20].sizeDelta = _ListRectTransform[21].sizeDelta = ConvertUI(new Vector2(200, 64));

        _ListRectTransform[20].anchoredPosition = ConvertUI(new Vector2(-250, 0));
        _ListRectTransform[21].anchoredPosition = ConvertUI(new Vector2(-20, 0));

        _ListRectTransform[19].anchoredPosition = ConvertUI(new Vector2(566, 20));
        // Entries 22, 29 and 30 only get positions and keep their inspector sizes; 23 to 26 form a
        // row at y 0 spaced about 285 reference units apart.
        _ListRectTransform[22].anchoredPosition =  ConvertUI(new Vector2(0, -246));
        _ListRectTransform[23].anchoredPosition = ConvertUI(new Vector2(-440, 0));
        _ListRectTransform[24].anchoredPosition = ConvertUI(new Vector2(-155, 0));
        _ListRectTransform[25].anchoredPosition = ConvertUI(new Vector2(130, 0));
        _ListRectTransform[26].anchoredPosition = ConvertUI(new Vector2(410, 0));

        // These six entries share one converted size of 170x60.
        _ListRectTransform[28].sizeDelta = _ListRectTransform[27].sizeDelta = _ListRectTransform[26].sizeDelta = _ListRectTransform[25].sizeDelta = _ListRectTransform[24].sizeDelta = _ListRectTransform[23].sizeDelta = ConvertUI(new Vector2(170, 60));

        _ListRectTransform[29].anchoredPosition = ConvertUI(new Vector2(-250, 94));
        _ListRectTransform[27].anchoredPosition = ConvertUI(new Vector2(-196, -36));
        _ListRectTransform[28].anchoredPosition = ConvertUI(new Vector2(-196, -222));

        _ListRectTransform[30].anchoredPosition = ConvertUI(new Vector2(0, 170));

        // Entries 31 and 32 only get a size and keep their inspector positions.
        _ListRectTransform[32].sizeDelta = _ListRectTransform[31].sizeDelta = ConvertUI(new Vector2(50, 50));

        _ListRectTransform[34].sizeDelta = _ListRectTransform[33].sizeDelta = ConvertUI(new Vector2(140, 140));

        _ListRectTransform[33].anchoredPosition = ConvertUI(new Vector2(-140, 140));
        _ListRectTransform[34].anchoredPosition = ConvertUI(new Vector2(140, 140));

        // Entry 11 gets its size from the chained assignment above and its position here.
        _ListRectTransform[11].anchoredPosition = ConvertUI(new Vector2(-340, 120));
    }
    void DrawPanel()
    {
        // Entry 12 is touched nowhere else, so the order of the Draw calls in Start does not
        // matter for it.
        _ListRectTransform[12].sizeDelta = ConvertUI(new Vector2(400, 450));
    }

    /// <summary>
    /// Returns without changes when obj has no SpriteRenderer. Otherwise scale is view size over
    /// sprite size; e.g. orthographic size 5 on 1280x768 gives a view 10 high and 16.67 wide, so a
    /// 4x2 sprite gets x scale 4.17 and y scale 5.
    /// </summary>
    public void ResizeSpriteToScreen(GameObject obj)
    {

        var sr = obj.GetComponent<SpriteRenderer>();

        if (sr == null) return;

        transform.localScale = new Vector3(1, 1, 1);

        var width = sr.sprite.bounds.size.x;
        var height = sr.sprite.bounds.size.y;

        var worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        // Width comes from height times the pixel aspect ratio, done as a division and then a
        // multiplication.
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        obj.transform.localScale = new Vector3(
            worldScreenWidth / width,
            worldScreenHeight / height,
            obj.transform.localScale.z);
    }

    private void DrawText()
    {
        // On a 768 px high screen the factor is 1.28, so a 30 px font becomes 38 because the int
        // cast truncates 38.4.
        float fontScale = _screenHeight / 600.0f;
        _listTextScore[0].fontSize = (int)(_listTextScore[0].fontSize * fontScale);
        _listTextScore[1].fontSize = (int)(_listTextScore[1].fontSize * fontScale);
        _listTextScore[2].fontSize = (int)(_listTextScore[2].fontSize * fontScale);
        _listTextScore[3].fontSize = (int)(_listTextScore[3].fontSize * fontScale);
        _listTextScore[4].fontSize = (int)(_listTextScore[4].fontSize * fontScale);
        _listTextScore[5].fontSize = (int)(_listTextScore[5].fontSize * fontScale);
        _listTextScore[6].fontSize = (int)(_listTextScore[6].fontSize * fontScale);
        _listTextScore[7].fontSize = (int)(_listTextScore[7].fontSize * fontScale);
        _listTextScore[8].fontSize = (int)(_listTextScore[8].fontSize * fontScale);
        _listTextScore[9].fontSize = (int)(_listTextScore[9].fontSize * fontScale);
        _listTextScore[10].fontSize = (int)(_listTextScore[10].fontSize * fontScale);
        _listTextScore[11].fontSize = (int)(_listTextScore[11].fontSize * fontScale);
        _listTextScore[12].fontSize = (int)(_listTextScore[12].fontSize * fontScale);
        _listTextScore[13].fontSize = (int)(_listTextScore[13].fontSize * fontScale);
        _listTextScore[14].fontSize = (int)(_listTextScore[14].fontSize * fontScale);
        _listTextScore[15].fontSize = (int)(_listTextScore[15].fontSize * fontScale);
        _listTextScore[16].fontSize = (int)(_listTextScore[16].fontSize * fontScale);
        _listTextScore[17].fontSize = (int)(_listTextScore[17].fontSize * fontScale);
        _listTextScore[18].fontSize = (int)(_listTextScore[18].fontSize * fontScale);
        _listTextScore[19].fontSize = (int)(_listTextScore[19].fontSize * fontScale);
        _listTextScore[20].fontSize = (int)(_listTextScore[20].fontSize * fontScale);
        _listTextScore[21].fontSize = (int)(_listTextScore[21].fontSize * fontScale);
	}
}
