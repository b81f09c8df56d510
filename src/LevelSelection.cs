/*
 * Runs a two-village level-select menu. Start seeds or restores each field's saved progress, and
 * the village buttons bring in a field panel. Two tabs split the fields into groups of four, and
 * LevelSelected passes the chosen field, its process stage and the village to the level manager.
 * Progress and lock flags are stored per field and village under string keys built from the field
 * index and the village index (0 or 1). The fields village and chk are shared state: the village
 * and progress methods set them, and tween callbacks and LevelSelected read them later. Music
 * crossfades are DOTween fades on the AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class LevelSelection : MonoBehaviour {

    public MainMenu main;

	public Button back,village1,village2,crop,vegetable,attach,activator;

    public GameObject vilageselection, fieldselection, cropselection, vegetableselection,v1,v2;

	public LevelManager levelmanager;
    /// <summary>
    /// The code indexes fields 0 to 7 directly, so eight entries are expected. In each field, child
    /// 0 is the shaken icon and child 1 shows the process sprite. The first child of child 2 is a
    /// fill image that holds four pip images, and each pip has its own fading child.
    /// </summary>
    public Button[] fields;
    public Sprite green;
    public Sprite white;
    /// <summary>
    /// process and amount are indexed by display stage: entry 0 is the locked look, and an unlocked
    /// field with saved progress p uses entry p + 1.
    /// </summary>
    public Sprite[] process;
    public float[] amount;
    /// <summary>
    /// Holds 0 while the village screen is showing and 1 or 2 once a village is open. LevelSelected
    /// subtracts one from it for the save key and the gameplay clip index, so it must be 1 or 2 by
    /// then.
    /// </summary>
    int village;
    /// <summary>
    /// Index of the last unlocked field found by LoadProgress, or -1 before any is found. The
    /// village callbacks open the crop tab for 0 to 3 and the vegetable tab otherwise, so 5 would
    /// open the vegetable tab.
    /// </summary>
    int chk =  -1;
    public AttachedDttached[] tractor;

    /// <summary>
    /// String-keyed save store that holds ints through Save/Load and bools through
    /// SaveBool/LoadBool.
    /// </summary>
    public Storeitems file;
    public Color activecolor, deactivecolor;

    [Header("Sounds")]
    public AudioSource source;
    public AudioClip[] gameplay;
    public AudioClip[] mainmenu;
    public bool testing;
    public bool tutorial;
    public int testingprocess;

    public void Start()
    {
        // On later runs, village 0 and then village 1 are loaded, so the field visuals end up
        // showing village 1.
        if (PlayerPrefs.HasKey("first"))
        {
            if (!tutorial)
            {
                LoadProgress(0);
                LoadProgress(1);
            }
            else
            {
                TutorialProgress();
            }
        }
        else
        {
            // First run: every field in both villages gets progress 0 and is locked, then field 0
            // of each village is unlocked at its first stage.
            PlayerPrefs.SetInt("first", 1);
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < fields.Length; j++)
                {
                    // The key is the field index followed by the village index, so field 3 of
                    // village 1 is stored as "31". The lock flag uses the same pattern with "lock"
                    // between, as "3lock1".
                    file.Save(j + "" + i, 0);
                    file.SaveBool(j + "lock" + i, false);
                    fields[j].GetComponent<Button>().interactable = false;
                    fields[j].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[0];
                    fields[j].transform.GetChild(1).GetComponent<Image>().sprite = process[0];
                }
            }
            file.Save(0 + "" + 0,0);
            file.Save(0 + "" + 1,0);
          
            file.SaveBool(0 + "lock" + 0, true);
            file.SaveBool(0 + "lock" + 1, true);
            fields[0].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[1];
            fields[0].transform.GetChild(1).GetComponent<Image>().sprite = process[1];
            fields[0].GetComponent<Button>().interactable = true;
            chk = 0;
        }
        // This runs after the first-run or load branch, so it overrides both: every field is
        // unlocked and shown at stage 1, and saved progress is reset to 0 on every start.
        if (testing)
        {
            PlayerPrefs.SetInt("first", 1);
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < fields.Length; j++)
                {
                    file.Save(j + "" + i, 0);
      
                    file.SaveBool(j + "lock" + i, true);
                    fields[j].GetComponent<Button>().interactable = true;
                    fields[j].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[1];
                    fields[j].transform.GetChild(1).GetComponent<Image>().sprite = process[1];
                }
            }
        }
        // All icons start one-second shakes together. Only the last field's tween gets the
        // completion callback, which starts the looping Animation.
        for (int i = 0; i < fields.Length - 1; i++)
        {
            fields[i].transform.GetChild(0).transform.DOShakeRotation(1, new Vector3(0, 0, 45), 1, 90, true);
        }
        fields[fields.Length - 1].transform.GetChild(0).transform.DOShakeRotation(1, new Vector3(0, 0, 45), 1, 90, true).OnComplete(delegate() {
            Animation();
        });
    }
    
    public void Animation()
    {
        for (int i = 0; i < fields.Length -1; i++)
        {
            fields[i].transform.GetChild(0).transform.DOShakeRotation(1, new Vector3(0, 0, 45), 1, 90, true);
            
        }
		// The restart lives on index 7's completion callback, so each pass schedules the next and
		// the shake cycle repeats for as long as the object exists.
		fields[7].transform.GetChild(0).transform.DOShakeRotation(1, new Vector3(0, 0, 45), 1, 90, true).OnComplete(delegate() {
            Animation();
        });
    }

	public void BackToMain(){
        main.play();
		main.BackToMain ();
	}



    /// <summary>
    /// Opens village 1. The back button is rewired to return to the village screen, and the village
    /// panel fades out with input disabled.
    /// </summary>
    public void Village1()
    {
        v1.SetActive(true);
        v2.SetActive(false);
		back.onClick.RemoveAllListeners ();
		back.onClick.AddListener (() => backToVillage ());
        village = 1;
        vilageselection.GetComponent<CanvasGroup>().interactable = false;
        vilageselection.GetComponent<CanvasGroup>().DOFade(0, 1);
        // The field panel starts at the negated anchored position of the village button and at
        // scale 0. It then grows and slides to the center over 0.5 s; a button at (300, -100)
        // starts the panel at (-300, 100).
        fieldselection.GetComponent<RectTransform>().anchoredPosition = -village1.GetComponent<RectTransform>().anchoredPosition;
        fieldselection.transform.DOScale(0, 0);
        fieldselection.SetActive(true);
        fieldselection.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
        // LoadProgress(0) below runs before this callback fires, so the tab choice sees the chk
        // value from this village. If no field here is unlocked, chk keeps its earlier value.
        fieldselection.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate () {
            if (chk <= 3 && chk >= 0)
                CropSelection();
            else
                VegetableSelection();
        });
        main.levelLogo.GetComponent<Image>().DOFade(0, 0.5f);
        LoadProgress(0);
        // The music only switches when a different clip is playing: the volume fades out over 0.5
        // s, the clip is swapped and restarted, then it fades back in.
        if(source.clip != mainmenu[0])
        source.DOFade(0, 0.5f).OnComplete(delegate () {
            source.clip = mainmenu[0];
            source.Play();
            source.DOFade(1, 0.5f);
        });
    }



    /// <summary>
    /// Mirrors Village1 for village 2, using save index 1 and the second menu clip.
    /// </summary>
    public void Village2()
    {

        v1.SetActive(false);
        v2.SetActive(true);
        back.onClick.RemoveAllListeners();
        back.onClick.AddListener(() => backToVillage());
        village = 2;
        vilageselection.GetComponent<CanvasGroup>().interactable = false;
        vilageselection.GetComponent<CanvasGroup>().DOFade(0, 1);
        fieldselection.GetComponent<RectTransform>().anchoredPosition = -village2.GetComponent<RectTransform>().anchoredPosition;
        fieldselection.transform.DOScale(0, 0);
        fieldselection.SetActive(true);
        fieldselection.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
        fieldselection.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate () {
            if (chk <= 3 && chk >= 0)
                CropSelection();
            else
                VegetableSelection();
        });
        main.levelLogo.GetComponent<Image>().DOFade(0, 0.5f);
        LoadProgress(1);
        if(source.clip != mainmenu[1])
        source.DOFade(0, 0.5f).OnComplete(delegate () {
            source.clip = mainmenu[1];
            source.Play();
            source.DOFade(1, 0.5f);
        });

    }
	/// <summary>
	/// Undoes a village opening. The panel slides back toward the offset it came from, shrinks, and
	/// is deactivated when the shrink ends. The village panel accepts input again only after it has
	/// fully faded back in, and back then returns to the main menu.
	/// </summary>
	public void backToVillage(){
		back.interactable = true;
		switch (village) {
		case 1:
			fieldselection.GetComponent<RectTransform>().DOAnchorPos(-village1.GetComponent<RectTransform>().anchoredPosition, 0.5f).SetEase(Ease.OutBack);
			break;
		case 2:
			fieldselection.GetComponent<RectTransform>().DOAnchorPos(-village2.GetComponent<RectTransform>().anchoredPosition, 0.5f).SetEase(Ease.OutBack);
			break;
		}
        village = 0;

		fieldselection.transform.DOScale (0, 0.5f).SetEase(Ease.OutBack).OnComplete (delegate() {
			fieldselection.SetActive (false);
		});
        vilageselection.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(delegate () {
            vilageselection.GetComponent<CanvasGroup>().interactable = true;
        });
		back.onClick.RemoveAllListeners();
		back.onClick.AddListener(()=> BackToMain());
	}

    /// <summary>
    /// Makes the crop tab active. The crop button moves to the front, its button is disabled, and
    /// the two tabs get opposite scale pulses and colors.
    /// </summary>
    public void CropSelection()
    {
        main.play();
        back.onClick.RemoveAllListeners();
        back.onClick.AddListener(() => Back());
        crop.transform.SetAsLastSibling();
        vegetable.transform.SetAsFirstSibling();
        crop.GetComponent<Button>().interactable = false;
        crop.GetComponent<Image>().DOColor(activecolor , 0.5f);
        vegetable.GetComponent<Image>().DOColor(deactivecolor, 0.5f);
        vegetable.transform.DOScale(0.75f,0.25f);
        vegetable.GetComponent<RectTransform>().DOAnchorPosY(450, 0.25f).OnComplete(delegate () {
            vegetable.GetComponent<RectTransform>().DOAnchorPosY(400, 0.25f); vegetable.transform.DOScale(1, 0.25f);
        });
        crop.transform.DOScale(1.25f,0.25f);
        crop.GetComponent<RectTransform>().DOAnchorPosY(450, 0.25f).OnComplete(delegate () {
            crop.GetComponent<RectTransform>().DOAnchorPosY(400, 0.25f); crop.transform.DOScale(1, 0.25f);
        });


        // Fields 0 to 3 slide to x = ±310 with staggered delays of up to 0.35 s.
        fields[0].GetComponent<RectTransform>().DOAnchorPosX(-310, 0.5f);
        fields[1].GetComponent<RectTransform>().DOAnchorPosX(-310, 0.5f).SetDelay(0.15f);
        fields[2].GetComponent<RectTransform>().DOAnchorPosX(310, 0.5f).SetDelay(0.25f);
        fields[3].GetComponent<RectTransform>().DOAnchorPosX(310, 0.5f).SetDelay(0.35f);
        // Fields 4 to 7 fly off vertically, then snap instantly to the parked spots that Back and
        // VegetableSelection use: x = ±2000, with y 180 for the top row and -145 for the bottom
        // row.
        fields[4].GetComponent<RectTransform>().DOAnchorPosY(1000, 0.5f).OnComplete(delegate () {
            fields[4].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, 180), 0);
            
        });
        fields[5].GetComponent<RectTransform>().DOAnchorPosY(-1000, 0.5f).SetDelay(0.15f).OnComplete(delegate () {
            fields[5].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, -145), 0);
        });
        fields[6].GetComponent<RectTransform>().DOAnchorPosY(1000, 0.5f).SetDelay(0.25f).OnComplete(delegate () {
            fields[6].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, 180), 0);

        });
        fields[7].GetComponent<RectTransform>().DOAnchorPosY(-1000, 0.5f).SetDelay(0.35f).OnComplete(delegate () {
            fields[7].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000,-145 ), 0);
            
            // The vegetable tab is re-enabled only when the last tween ends, 0.35 + 0.5 = 0.85 s
            // later, so the tabs cannot be switched mid-animation.
            vegetable.GetComponent<Button>().interactable = true;
        });
    }

    /// <summary>
    /// Mirror of CropSelection. Fields 4 to 7 slide in, fields 0 to 3 are parked, and the crop tab
    /// is re-enabled when field 3's tween ends.
    /// </summary>
    public void VegetableSelection()
    {
        main.play();
        back.onClick.RemoveAllListeners();
        back.onClick.AddListener(() => Back());
        vegetable.transform.SetAsLastSibling();
        crop.transform.SetAsFirstSibling();
        vegetable.GetComponent<Button>().interactable = false;
        vegetable.GetComponent<Image>().DOColor(activecolor , 0.5f);
        crop.GetComponent<Image>().DOColor(deactivecolor, 0.5f);
        vegetable.transform.DOScale(1.25f, 0.25f);
        vegetable.GetComponent<RectTransform>().DOAnchorPosY(450, 0.25f).OnComplete(delegate () {
            vegetable.GetComponent<RectTransform>().DOAnchorPosY(400, 0.25f); vegetable.transform.DOScale(1, 0.25f);
        });
        crop.transform.DOScale(0.75f, 0.25f);
        crop.GetComponent<RectTransform>().DOAnchorPosY(450, 0.25f).OnComplete(delegate () {
            crop.GetComponent<RectTransform>().DOAnchorPosY(400, 0.25f); crop.transform.DOScale(1, 0.25f);
        });

        fields[4].GetComponent<RectTransform>().DOAnchorPosX(-310, 0.5f);
        fields[5].GetComponent<RectTransform>().DOAnchorPosX(-310, 0.5f).SetDelay(0.15f);
        fields[6].GetComponent<RectTransform>().DOAnchorPosX(310, 0.5f).SetDelay(0.25f);
        fields[7].GetComponent<RectTransform>().DOAnchorPosX(310, 0.5f).SetDelay(0.35f);
        fields[0].GetComponent<RectTransform>().DOAnchorPosY(1000, 0.5f).OnComplete(delegate () {
            fields[0].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, 180), 0);

        });
        fields[1].GetComponent<RectTransform>().DOAnchorPosY(-1000, 0.5f).SetDelay(0.15f).OnComplete(delegate () {
            fields[1].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, -145), 0);
        });
        fields[2].GetComponent<RectTransform>().DOAnchorPosY(1000, 0.5f).SetDelay(0.25f).OnComplete(delegate () {
            fields[2].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, 180), 0);
        });
        fields[3].GetComponent<RectTransform>().DOAnchorPosY(-1000, 0.5f).SetDelay(0.35f).OnComplete(delegate () {
            fields[3].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, -145), 0);
            crop.GetComponent<Button>().interactable = true;
        });

    }
    /// <summary>
    /// v is the save-key village index, 0 or 1. Each field's four pips are first reset to white
    /// with hidden children, then the field is redrawn from its lock flag and saved progress.
    /// </summary>
    public void LoadProgress(int v)
    {
        // In tutorial mode the saved data is ignored and the fixed tutorial layout is shown.
        if (tutorial)
        {
            TutorialProgress();
            return;
        }
        int pro = 0;
        for (int i = 0; i < fields.Length; i++)
        {
            
            for (int j = 0; j < 4; j++)
            {
                fields[i].transform.GetChild(2).GetChild(0).GetChild(j).GetComponent<Image>().sprite = white;
                fields[i].transform.GetChild(2).GetChild(0).GetChild(j).GetChild(0).transform.GetComponent<Image>().DOFade(0, 0);
            }
            pro =file.Load(i + ""+ v);
            if (!file.LoadBool(i + "lock" + v))
            { 
                fields[i].GetComponent<Button>().interactable = false;
                fields[i].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[0];
                fields[i].transform.GetChild(1).GetComponent<Image>().sprite = process[0];
            }
            else
            {
                // Fields are visited in order, so after the loop chk holds the highest unlocked
                // index.
                chk = i;
                fields[i].GetComponent<Button>().interactable = true;
                fields[i].GetComponent<CanvasGroup>().alpha = 1;
                // With saved progress 2, the field shows amount[2] and process[2], and pips 0 and
                // 1 turn green with visible children.
                fields[i].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[pro + 1];
                fields[i].transform.GetChild(1).GetComponent<Image>().sprite = process[pro + 1];
                for (int j =0;j < pro ; j++)
                {
                    fields[i].transform.GetChild(2).GetChild(0).GetChild(j).GetComponent<Image>().sprite = green;
                    fields[i].transform.GetChild(2).GetChild(0).GetChild(j).GetChild(0).transform.GetComponent<Image>().DOFade(1, 0);
                    
                }
            }
            
        }
    }

    /// <summary>
    /// Shows every field locked except field 0 at its first stage, without reading or writing saved
    /// data. chk is set to 0 so that a village opens on the crop tab.
    /// </summary>
    public void TutorialProgress()
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < fields.Length; j++)
            {
                fields[j].GetComponent<Button>().interactable = false;
                fields[j].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[0];
                fields[j].transform.GetChild(1).GetComponent<Image>().sprite = process[0];
            }
        }
        fields[0].transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = amount[1];
        fields[0].transform.GetChild(1).GetComponent<Image>().sprite = process[1];
        fields[0].GetComponent<Button>().interactable = true;
        chk = 0;
    }
    /// <summary>
    /// Disables back and parks all eight fields at their off-screen spots. backToVillage is invoked
    /// by name after 0.5 s, which re-enables back, so the string must match that method's name.
    /// Fields with delays are still moving when it starts.
    /// </summary>
    public void Back()
    {
		back.interactable = false;
		fields[0].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, 180), 0.5f);
		fields[1].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, -145), 0.5f).SetDelay(0.15f);
		fields[2].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, 180), 0.5f).SetDelay(0.25f);
		fields[3].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, -145), 0.5f).SetDelay(0.35f);
		fields[4].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, 180), 0.5f);
		fields[5].GetComponent<RectTransform>().DOAnchorPos(new Vector2(-2000, -145), 0.5f).SetDelay(0.15f);
		fields[6].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, 180), 0.5f).SetDelay(0.25f);
		fields[7].GetComponent<RectTransform>().DOAnchorPos(new Vector2(2000, -145), 0.5f).SetDelay(0.35f);
        Invoke("backToVillage", 0.5f);
        main.play();
    }

 
	/// <summary>
	/// Reads field no's saved progress for the open village. Testing replaces it with
	/// testingprocess, tutorial forces 0, and anything above 3 wraps to 0, so a stored 4 starts at
	/// process 0.
	/// </summary>
	public void LevelSelected(int no){
        int v = file.Load(no + "" + (village -1));
        if (testing)
            v = testingprocess;
        if (tutorial)
            v = 0;
        if (v > 3)
            v = 0;
		levelmanager.curLevel = no;
        levelmanager.process = v;
        levelmanager.village = village - 1;
        levelmanager.invoke = false;
        levelmanager.start();
		fieldselection.GetComponent<CanvasGroup> ().interactable = false;
		// The menu music fades out over 1 s. The callback then swaps in this village's gameplay
		// clip, plays it and fades it back in.
		source.DOFade(0, 1).OnComplete(delegate () {
			source.DOFade(1, 1);
			source.clip = gameplay[village-1];
			source.Play();
		});
		// After the panel fades, the menus are hidden. The panels' alpha and interactable are
		// restored so the menu is ready when shown again, and both village images are made
		// transparent at once.
		fieldselection.GetComponent<CanvasGroup> ().DOFade (0, 0.5f).OnComplete (delegate () {
			main.levelselection.GetComponent<RectTransform> ().DOAnchorPosX (-1920, 0);
            main.main.SetActive(false);
			main.levelselection.gameObject.SetActive (false);
			fieldselection.SetActive (false);
			fieldselection.GetComponent<CanvasGroup> ().alpha = 1;
			fieldselection.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			fieldselection.GetComponent<CanvasGroup> ().interactable = true;
			vilageselection.GetComponent<CanvasGroup> ().alpha = 1;
			vilageselection.GetComponent<CanvasGroup> ().interactable = true;
			village1.GetComponent<Image> ().DOFade (0 , 0);
			village2.GetComponent<Image> ().DOFade (0 , 0);
		});
	}
}
