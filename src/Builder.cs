/*
 * Runs the player's block interaction each frame: it mines the block under the cursor, places the
 * selected block, uses food items and sets off TNT. Update first loads the saved spawn position
 * once, then returns early while PanelActivator.canMove or _isAvaible is false. Saldir decides
 * whether a tap hit a physics object, which sets _canAdd and _canCrack. GetCursor finds the voxel
 * cell under the pointer and also sets _silAnim, and both the mining and placing branches depend
 * on it. Sil and Ekle are delayed resets started with Invoke, and Explode is a coroutine started
 * after a TNT block is placed.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;

public class Builder : MonoBehaviour
{

    /// <summary>
    /// _power is the mining threshold compared with killTime; it is copied each frame from the
    /// block under the cursor while Fire1 is held.
    /// </summary>
    public float _power = 1f, addTime;
    /// <summary>
    /// Block type of the targeted block; it indexes kirmaAudioClip and is passed to the pickup's
    /// ActiveEffect handler.
    /// </summary>
    private int kirilacak = 1;
    public GameObject cursor, _tnt;
    private CharacterCollider character;
    private Transform camera;
    private Block selectedBlock;


    /// <summary>
    /// True until the first Update, which calls readPos once and then clears it.
    /// </summary>
    bool _posYukle = true;

    /// <summary>
    /// Offsets relative to the TNT cell, cleared one by one in Explode; they are filled in Awake.
    /// </summary>
    Vector3i[] pattern;

    public Slider deleteSlider;

    public GameObject kirEfekt;

    public AudioClip[] kirmaAudioClip;

    /// <summary>
    /// _silAnim mirrors whether the last GetCursor ray hit the map, and the mining slider is shown
    /// only while it is set; _hak gates placing and food replays when no inventory slot is
    /// selected.
    /// </summary>
    bool _silAnim, _hak = true;

    /// <summary>
    /// How long Fire1 has been held; Ekle resets it, and a release counts as a tap only while it is
    /// at most 0.15.
    /// </summary>
    float _pushTime;

    public Animator anim;

    public GameObject kirmaSes;

    public float deleteTime = 2f;

    public static bool _onFocus;
    /// <summary>
    /// Set by Saldir: mining runs only when the last Fire1 tap hit no physics collider.
    /// </summary>
    bool _canCrack = false;

    public AudioClip ot, toprak, tas, cam, tahta, kumas;


    private Inventory mainInventory;
    /// <summary>
    /// Item ID of the last targeted block; it is given to the dropped pickup so the right item is
    /// collected.
    /// </summary>
    public static int _effectCube = 3;

    public GameObject _icon;
    /// <summary>
    /// Set by Saldir together with _canCrack; while false, a tap cannot place a block.
    /// </summary>
    private bool _canAdd = true;

    public static bool _firstTime, _isAlet;

    /// <summary>
    /// Remembers the last food item ID eaten from a slot, so a later tap with no slot selected can
    /// apply it once more.
    /// </summary>
    int _yemekTMP;

    public static bool _isAvaible = true;

    /// <summary>
    /// Mining progress: it grows by Time.deltaTime times silahlar._silahPower while mining and is
    /// compared with _power.
    /// </summary>
    float killTime;
    public bool siliniyor;

    public GameObject HasarCanvas;

    public float pozdeger;


    void Awake()
    {
        deleteSlider = GameObject.FindGameObjectWithTag("DeleteSlider").GetComponent<Slider>();

        // Offset 0 is the cell itself, 1 to 4 are its horizontal face neighbours, 5 to 12 are the
        // diagonal cells one step up or down, 13 to 16 lie two steps away on x and z, 17 to 20 are
        // the horizontal diagonals and 21 to 24 lie straight up and down.
        pattern = new Vector3i[25];
        pattern[0] = new Vector3i(0, 0, 0);
        pattern[1] = new Vector3i(1, 0, 0);
        pattern[2] = new Vector3i(-1, 0, 0);
        pattern[3] = new Vector3i(0, 0, -1);
        pattern[4] = new Vector3i(0, 0, 1);
        pattern[5] = new Vector3i(0, 1, 1);
        pattern[6] = new Vector3i(0, 1, -1);
        pattern[7] = new Vector3i(-1, 1, 0);
        pattern[8] = new Vector3i(1, 1, 0);
        pattern[9] = new Vector3i(1, -1, 0);
        pattern[10] = new Vector3i(-1, -1, 0);
        pattern[11] = new Vector3i(0, -1, -1);
        pattern[12] = new Vector3i(0, -1, 1);
        //
        pattern[13] = new Vector3i(2, 0, 0);
        pattern[14] = new Vector3i(-2, 0, 0);
        pattern[15] = new Vector3i(0, 0, -2);
        pattern[16] = new Vector3i(0, 0, 2);
        //
        pattern[17] = new Vector3i(-1, 0, 1);
        pattern[18] = new Vector3i(-1, 0, -1);
        pattern[19] = new Vector3i(1, 0, -1);

        pattern[20] = new Vector3i(1, 0, 1);

        pattern[21] = new Vector3i(0, 1, 0);
        pattern[22] = new Vector3i(0, 2, 0);
        pattern[23] = new Vector3i(0, -1, 0);
        pattern[24] = new Vector3i(0, -2, 0);
    }

    void Start()
    {
        character = GetComponent<CharacterCollider>();
        camera = GetComponentInChildren<Camera>().transform;
        // The field holds a prefab reference until here, where it is replaced by the spawned
        // highlight instance that Update moves every frame.
        cursor = Instantiate(cursor);

    }

    /// <summary>
    /// A position saved under the world name plus a fixed tag has priority; if none exists, the
    /// player moves to the object tagged "pos" and takes its rotation. If neither exists, the
    /// transform is left unchanged.
    /// </summary>
    private void readPos()
    {

        string saveGame = PauseGUI.worldName;
        if (ES2.Exists(saveGame + "W?tag=" + "_position"))
        {
            Vector3 myPosData = ES2.Load<Vector3>(saveGame + "W?tag=" + "_position");
            transform.position = new Vector3(myPosData.x, myPosData.y, myPosData.z);
        }
        else
        {
            GameObject _gamePos = GameObject.FindGameObjectWithTag("pos");
            if (_gamePos)
            {
                transform.position = _gamePos.transform.position;
                transform.rotation = _gamePos.transform.rotation;
            }
        }
    }



    public void SetSelectedBlock(Block block)
    {
        selectedBlock = block;
    }

    public Block GetSelectedBlock()
    {
        return selectedBlock;
    }

    // Update is called once per frame
    void Update()
    {

        // Only the first frame loads the position; clearing the flag keeps later frames from
        // resetting the player.
        if (_posYukle)
        {
            readPos();
            _posYukle = false;
        }

        // These early returns skip everything below, including the cursor highlight update.
        if (!PanelActivator.canMove)
        {
            return;
        }

        if (!_isAvaible)
        {
            return;
        }
        //silme işlemleri
        if (CF2Input.GetButtonDown("Fire1"))
        {
            Saldir();
            anim.Play("aletlerSaldir");
        }



        var map = Map.instance;
        var light = SunLightmap.instance;
        var glowLight = GlowLightmap.instance;

        if (Input.GetMouseButtonDown(0))
        {
            Vector3i? t = GetCursor(false);
            if (t != null)
            {
                bool isRay = light.raymap.IsRay(t.Value);

                int l = light.GetLight(t.Value); // lightLevel
                int g = glowLight.GetLight(t.Value);
            }
        }

        if (Input.GetKeyDown(KeyCode.RightControl))
        {
            Vector3i? c = GetCursor(true);
            if (c != null)
            {
                string itemName = map.GetBlock(c.Value).ToString();

                int l = light.GetLight(c.Value);
                int g = glowLight.GetLight(c.Value);
            }
        }

        //silinmeye başlama time
        if (CF2Input.GetButton("Fire1"))
        {
            // While Fire1 is held, the block under the cursor supplies the threshold, sound and
            // item ID. If the ray hits nothing, emp.Value throws, and the catch keeps the values
            // from the last block.
            _pushTime += Time.deltaTime;

            Vector3i? emp = GetCursor(true);

            try
            {
                _power = map.GetBlock(emp.Value).block._power;
                kirilacak = map.GetBlock(emp.Value).block._type;

                kirmaSes.GetComponent<AudioSource>().clip = kirmaAudioClip[kirilacak];

                _effectCube = map.GetBlock(emp.Value).block.blockID;

            }
            catch (System.Exception)
            {

            }

        }
        else
        {
           // Called every frame Fire1 is up, so _pushTime resets 0.1 s after release; the
           // placement check on the release frame still sees the full hold time.
           Invoke("Ekle", 0.1f);
        }

        // Slider visibility drives the tool animation and the breaking sound, so both follow the
        // mining state set below.
        if (deleteSlider.GetComponent<CanvasGroup>().alpha == 1)
        {
            anim.Play("aletlerSaldir");
            kirmaSes.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            anim.Play("aletlerBekle");
            kirmaSes.GetComponent<AudioSource>().enabled = false;
        }



        // Mining needs a previous tap that hit no collider, a held Fire1 and both movement axes
        // within 0.1, so walking cancels it.
        if (_canCrack == true && ControlFreak2.CF2Input.GetButton("Fire1") && Mathf.Abs(ControlFreak2.CF2Input.GetAxis("Vertical")) <= 0.10f && Mathf.Abs(ControlFreak2.CF2Input.GetAxis("Horizontal")) <= 0.10f)
        {
            if ((Input.touches[0].deltaPosition).magnitude <= 2f)
            {
                siliniyor = true;
                // Example: with _power 2 and _silahPower 1 the block breaks after 2 seconds of
                // holding; with _silahPower 2 it breaks after 1 second.
                killTime += Time.deltaTime * silahlar._silahPower;
                // The slider appears only after a short hold above 0.1 and only while the cursor
                // ray hits the map, and it is placed at the pointer.
                if (killTime > 0.1f && _silAnim)
                {
                    deleteSlider.GetComponent<CanvasGroup>().alpha = 1;
                    deleteSlider.GetComponent<CanvasGroup>().blocksRaycasts = true;
                    deleteSlider.GetComponent<CanvasGroup>().interactable = true;

                    deleteSlider.transform.position = Input.mousePosition;

                    _onFocus = true;
                    if (UseButtonBridge._obj != null)
                    {
                        UseButtonBridge._obj.BroadcastMessage("Eskit", SendMessageOptions.DontRequireReceiver);
                    }
                }

                deleteSlider.maxValue = _power;
                deleteSlider.value = killTime;

                if (killTime >= _power)
                {
                    print("remove");
                    Vector3i? cpx = GetCursor(true);
                    if (cpx != null)
                    {

                        // Magma blocks are never removed; killTime keeps growing, so the slider
                        // stays full until the hold ends.
                        if (map.GetBlock(cpx.Value).block.name != "Magma")
                        {
                            // The block is read before it is cleared, because the pickup below
                            // needs its name.
                            DataBlock _block = map.GetBlock(cpx.Value);
                            MapBuilder.SetBlockAndRebuild(map, cpx.Value, new DataBlock());


                            // Only Survival mode drops a pickup. It sits a quarter block above the
                            // cell's corner, gets the broken block's name and ID, and is destroyed
                            // after 20 seconds if nobody collects it.
                            if (mainMenuManager._gameMode == (int)GameType.GameMode.Survival)
                            {
                                GameObject fx = Instantiate(kirEfekt);
                                fx.name = _block.block.name;
                                fx.GetComponent<PickUpItem>().item.itemName = _block.block.name;
                                fx.GetComponent<PickUpItem>().item.itemID = _effectCube;
                                fx.transform.position = new Vector3(cpx.Value.x, cpx.Value.y + 0.25f, cpx.Value.z);
                                fx.BroadcastMessage("ActiveEffect", kirilacak, SendMessageOptions.DontRequireReceiver);

                               
                                Destroy(fx.gameObject, 20);

                            }

                            // Resetting here makes the next block start from zero while the button
                            // stays held.
                            killTime = 0f;
                        }

                    }
                }
            }
            else
            {
                // Any break in the conditions hides the slider and resets progress 0.1 s later
                // through Sil.
                Invoke("Sil", 0.1f);
                _onFocus = false;
            }
        }
        else
        {
            Invoke("Sil", 0.1f);
            _onFocus = false;
        }



        // A block is placed only on a short tap released this frame. It also needs a positive
        // BlokManager.sira, no tool in hand, a tap that missed physics colliders, no mining in
        // progress, and both movement axes within 0.05.
        if (BlokManager.sira >0 && _isAlet == false && _canAdd && _pushTime <= 0.15f && ControlFreak2.CF2Input.GetKeyUp(KeyCode.Mouse0) && !siliniyor && Mathf.Abs(ControlFreak2.CF2Input.GetAxis("Vertical")) <= 0.05 && Mathf.Abs(ControlFreak2.CF2Input.GetAxis("Horizontal")) <= 0.05)
        {
            Debug.Log("Girilen kup ");


            //*************************
            if (UseButtonBridge._obj != null)
            {
                //Pasta Ana
                if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID == 184)
                {
                    _yemekTMP = 184;
                    _icon.BroadcastMessage("KupDus", SendMessageOptions.DontRequireReceiver);
                    this.BroadcastMessage("PastaEkle", 5, SendMessageOptions.DontRequireReceiver);
                    UnityEngine.UI.Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<UnityEngine.UI.Text>();
                    if (_text)
                    {
                        _text.text = "Used: Bread - Added +5 Mana";
                    }
                    _hak = true;
                    return;
                }

                //Kırmızı şurup CanIcin
                if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID == 186)
                {
                    _yemekTMP = 186;
                    _icon.BroadcastMessage("KupDus", SendMessageOptions.DontRequireReceiver);
                    this.BroadcastMessage("CanEkle", 25, SendMessageOptions.DontRequireReceiver);

 
                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Red Syrup - Added +25 Health";
                    }
                    _hak = true;
                    return;
                }


                //taze et
                if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID == 187)
                {
                    _yemekTMP = 187;
                    _icon.BroadcastMessage("KupDus", SendMessageOptions.DontRequireReceiver);
                    this.BroadcastMessage("AcEkle", 25, SendMessageOptions.DontRequireReceiver);

                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Fresh Meat - Added +25 ";
                    }


                    _hak = true;
                    return;
                }


                //kavrulmus et
                if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID == 188)
                {
                    _yemekTMP = 188;
                    _icon.BroadcastMessage("KupDus", SendMessageOptions.DontRequireReceiver);
                    this.BroadcastMessage("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Fried Meat - Added +25 ";
                    }
                    _hak = true;
                    return;
                }

                //hamburger
                if (UseButtonBridge._obj.GetComponent<ItemOnObject>().item.itemID == 189)
                {
                    _yemekTMP = 189;
                    _icon.BroadcastMessage("KupDus", SendMessageOptions.DontRequireReceiver);
                    this.BroadcastMessage("AcEkle", 60, SendMessageOptions.DontRequireReceiver);
                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Hamburger - Added +60 ";
                    }
                    _hak = true;
                    return;
                }
            }
            else
            {
                // With no slot selected, the remembered food is applied once and _yemekTMP is
                // cleared. IDs 184 and 186 need _hak, while 187, 188 and 189 are checked whatever
                // _hak is. _hak is then cleared and the selected cube is reset through SetCube.
                if (_hak)
                {
                    if (_yemekTMP == 184)
                    {
                        this.BroadcastMessage("PastaEkle", 5, SendMessageOptions.DontRequireReceiver);
                        _yemekTMP = 0;
                        Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                        if (_text)
                        {
                            _text.text = "Used: Bread - Added +5 Mana";
                        }

                    }

                    if (_yemekTMP == 186)
                    {
                        this.BroadcastMessage("CanEkle", 25, SendMessageOptions.DontRequireReceiver);
                        Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                        if (_text)
                        {
                            _text.text = "Used: Red Syrup - Added +25 Health";
                        }
                        _yemekTMP = 0;
                    }
                    _hak = false;


                }

                if (_yemekTMP == 187)
                {
                    this.BroadcastMessage("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Fresh Meat - Added +25 ";
                    }
                    _yemekTMP = 0;

                }



                _hak = false;
                if (_yemekTMP == 188)
                {
                    this.BroadcastMessage("AcEkle", 25, SendMessageOptions.DontRequireReceiver);
                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Fried Meat - Added +25 ";
                    }
                    _yemekTMP = 0;
                }

                _hak = false;

                if (_yemekTMP == 189)
                {
                    this.BroadcastMessage("AcEkle", 60, SendMessageOptions.DontRequireReceiver);
                    Text _text = GameObject.FindGameObjectWithTag("debug").GetComponent<Text>();
                    if (_text)
                    {
                        _text.text = "Used: Hamburger - Added +60 ";
                    }
                    _yemekTMP = 0;

                }

                _hak = false;
                gameObject.BroadcastMessage("SetCube", 300, SendMessageOptions.DontRequireReceiver);

            }

            //**************************************
            Vector3i? _cp = GetCursor(false);
            if (_cp != null)
            {
                // The character's position is synced before the overlap test; the block is placed
                // only when GetContactBoxCharacter returns null, meaning it would not overlap the
                // player.
                character.pos = transform.position;
                bool collision = BoxCollision.GetContactBoxCharacter(_cp.Value, character) == null;

                if (collision)
                {
                    anim.Play("aletlerSaldir");
                    // The block faces the player, so the reversed forward vector is used.
                    BlockDirection dir = GetDirection(-transform.forward);
                    DataBlock data = new DataBlock(selectedBlock, dir);

                    if (UseButtonBridge._obj != null)
                    {
                        if (mainMenuManager._gameMode == (int)GameType.GameMode.Survival)
                        {
                            _icon.BroadcastMessage("KupDus", SendMessageOptions.DontRequireReceiver);
                        }

                        MapBuilder.SetBlockAndRebuild(map, _cp.Value, data);
                        _hak = true;
                    }
                    else
                    {
                        // Without a slot, one placement is allowed while _hak is set; afterwards
                        // the selection is cleared, so later taps place nothing until a slot is
                        // chosen.
                        if (_hak)
                        {
                            MapBuilder.SetBlockAndRebuild(map, _cp.Value, data);
                            _hak = false;
                        }

                        gameObject.BroadcastMessage("SetCube", 300, SendMessageOptions.DontRequireReceiver);
                        selectedBlock = null;
                    }

                    // When _firstTime is set, the same cell is written again with the same data,
                    // and the flag is cleared.
                    if (_firstTime)
                    {
                        MapBuilder.SetBlockAndRebuild(map, _cp.Value, data);
                        _firstTime = false;
                    }

                    killTime = 0f;

                    // selectedBlock may have been nulled just above; the property access then
                    // throws and is logged, so TNT goes off only when placed from a selected slot.
                    try
                    {
                        if (selectedBlock.name == "TNT")
                        {
                            Debug.Log("patlat");
                            StartCoroutine(Explode(_cp.Value));
                        }
                    }
                    catch (System.Exception)
                    {
                        Debug.Log("No data");
                    }
                }
            }


        }

        var cp = GetCursor(true);

        cursor.SetActive(cp.HasValue);
        if (cp.HasValue)
        {
            // Vector3i marks a cell's minimum corner, and adding half a unit centres the highlight
            // in the cell.
            cursor.transform.position = (Vector3)cp.Value + Vector3.one / 2;
        }
    }


    /// <summary>
    /// Run through Invoke after Fire1 is released, so the next press starts its tap timing from
    /// zero.
    /// </summary>
    public void Ekle()
    {
        _pushTime = 0f;
    }

    /// <summary>
    /// Run through Invoke when mining stops: it clears progress and hides the slider, and also
    /// makes it ignore input.
    /// </summary>
    public void Sil()
    {

        siliniyor = false;
        killTime = 0;

        deleteSlider.GetComponent<CanvasGroup>().alpha = 0;
        deleteSlider.GetComponent<CanvasGroup>().blocksRaycasts = false;
        deleteSlider.GetComponent<CanvasGroup>().interactable = false;
        deleteSlider.value = 0;
    }

    IEnumerator Explode(Vector3i pos)
    {
        // The visual prefab is placed on top of the cell's centre; the voxel data itself is
        // cleared later.
        Instantiate(_tnt, (Vector3)pos + Vector3.up + new Vector3(0.5f, 0, 0.5f), Quaternion.identity);

        int sayac = 0;

        // Three one-second waits give a three-second fuse before the blast.
        while (sayac < 3)
        {
            yield return new WaitForSeconds(1f);

            sayac++;
        }

        // The shake receives the player's distance from the blast, so its strength can depend on
        // how near the player is.
        CameraShake._mesafe = Vector3.Distance(transform.position, pos);
        CameraShake.started = true;
        CameraShake.seconds = 1f;
        CameraShake._canDus = true;

        Debug.Log("Patladi...");

        var map = Map.instance;

        // Every offset of the pattern is cleared, the last one (two below) included.
        for (int i = 0; i < pattern.Length; i++)
        {
            // One cell is cleared and rebuilt per frame, so the 25 rebuilds are spread over 25
            // frames.
            MapBuilder.SetBlockAndRebuild(map, pos + pattern[i], new DataBlock());
            yield return new WaitForEndOfFrame();
        }

        GameObject[] _canlilar = GameObject.FindGameObjectsWithTag("inek");

        Debug.Log("Toplam Canli " + _canlilar.Length);

        if (_canlilar.Length > 0)
        {
            foreach (var _canli in _canlilar)
            {
                float distance = Vector3.Distance(pos, _canli.transform.position);

                // Every object tagged "inek" within 8 units of the cell gets Death, one per frame.
                if (distance < 8)
                {
                    _canli.SendMessage("Death", SendMessageOptions.DontRequireReceiver);
                }

                yield return new WaitForEndOfFrame();
            }
        }
    }

    void Saldir()
    {
        Ray ray;

        // While a movement axis is nonzero, the second touch is taken as the aim, because the
        // first is on the movement control.
        if (Mathf.Abs((CF2Input.GetAxis("Horizontal"))) > 0 || Mathf.Abs((CF2Input.GetAxis("Vertical"))) > 0)
        {
            ray = camera.GetComponent<Camera>().ScreenPointToRay(Input.touches[1].position);
        }
        else
        {
            ray = camera.GetComponent<Camera>().ScreenPointToRay(Input.touches[0].position);
        }

        RaycastHit hit;
		bool isHit = Physics.Raycast(ray, out hit, 6f);

        if (isHit)
        {
            // Any physics hit within 6 units blocks both placing and mining until a later tap
            // misses.
            _canAdd = false;
            _canCrack = false;

            // Only "inek" objects within 5 units take damage. A blood effect spawns at the hit
            // point, a damage label showing the weapon power appears pozdeger above the target,
            // and the collider receives "Can".
            if (hit.transform.tag == "inek" && hit.distance <= 5f)
            {
                GameObject kirmiziObj = Resources.Load<GameObject>("Kan");

                Instantiate(kirmiziObj, hit.point, Quaternion.identity);

                Vector3 vec = new Vector3(hit.transform.gameObject.transform.position.x, hit.transform.gameObject.transform.position.y + pozdeger, hit.transform.gameObject.transform.position.z);
                GameObject go = Instantiate(HasarCanvas, vec, Quaternion.identity);
                go.GetComponentInChildren<UnityEngine.UI.Text>().text = "-" + silahlar._silahPower.ToString();
                go.GetComponent<HasarCanvas>().karakter = gameObject;
                hit.collider.SendMessage("Can", SendMessageOptions.DontRequireReceiver);



            }
        }
        else
        {
            _canAdd = true;
            _canCrack = true;
        }

    }

    /// <summary>
    /// Casts from the mouse position through the voxel map up to 6 units. It returns the hit cell
    /// when inside is true, and otherwise the neighbouring cell across the hit face. Cross blocks
    /// always return their own cell. It returns null on a miss, and it updates _silAnim on every
    /// call.
    /// </summary>
    public Vector3i? GetCursor(bool inside)
    {
        Ray ray = camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

        Vector3i point, normal;

        bool isHit = MapRayIntersection.Raycast(Map.instance, ray, 6f, out point, out normal);

        if (isHit)
        {
            _silAnim = true;
        }
        else
        {
            _silAnim = false;
        }

        if (isHit)
        {
            Block block = Map.instance.GetBlock(point).block;

            if (block is CrossBlock)
                inside = true;

            if (inside)
                return point;
            else
                return normal;
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Picks the dominant horizontal axis, and ties go to z. Example: (0.3, 0, -0.8) gives |z| ≥
    /// |x| with z below zero, so it returns BACKWARD; y is ignored.
    /// </summary>
    static BlockDirection GetDirection(Vector3 dir)
    {
        if (Mathf.Abs(dir.z) >= Mathf.Abs(dir.x))
            return dir.z >= 0 ? BlockDirection.FORWARD : BlockDirection.BACKWARD;
        else
            return dir.x >= 0 ? BlockDirection.RIGHT : BlockDirection.LEFT;
    }

}
