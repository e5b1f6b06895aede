/*
 * Keeps the quantity grids of several betting schemes in step with stored per-cell text and with
 * the running DerbyMainScript.TotalQuantity. Start finds the grid cells by tag, wires every
 * toggle, button and input field, and writes the cell labels. After that, toggles, keys and the
 * Next, Box and Main buttons switch DerbyMainScript.CurrentScheme, show one grid and reload that
 * scheme's stored text. Each cell handler subtracts the cell's old stored number from the total,
 * stores the new text and adds the new number, but only while the static clearInputFlag is true.
 * Most Clear methods blank fields with the flag false so stored values survive a switch, while
 * ResetNext and ResetBox replace the storage and zero the total.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Kimaya.Math;
using System;

/// <summary>
/// Next leads to the 1st-2nd scheme with toggleGroup1 shown, and Box leads to the Box scheme with
/// toggleGroup2 shown. Each of these moves discards the stored values of the group being left.
/// </summary>
public class DerbyPlayModeScript : MonoBehaviour
{
	public GameObject controlGrid1To3Position, controlGridSequence, controlGridPosition, controlGridBox, controlGridBoxCombinations, luckyPick;

	public ToggleGroup toggleGroup1, toggleGroup2;

	public Toggle _1st2ndPositionToggle, _2nd3rdPositionToggle, _1st3rdPositionToggle, sequenceToggle, positionToggle, boxToggle, boxCombToggle;

	public InputField quantityInputField;

	public Button nextButton, boxButton, mainButton;

	public Toggle[] sequenceToggles;

	public InputField[] _1st2nd3rdPositionHorizontalInputFields, _1st2nd3rdPositionVerticalInputFields, sequenceHorizontalInputFields, sequenceVerticalInputFields, positionInputFields, boxHorizontalInputFields, boxVerticalInputFields;

	public Button[] luckyPickButtons;

	/// <summary>
	/// Set to this instance in Start; it holds null until then.
	/// </summary>
	public static DerbyPlayModeScript playModeScript;

	/// <summary>
	/// Index 0 to 9 of the sequence sub-toggle handled last. It is also the first-digit row of
	/// sequenceInputs that the sequence cell handler reads and writes.
	/// </summary>
	public static int activeSequenceToggle;

	/// <summary>
	/// Gate for the cell handlers: while false, changing a cell's text leaves the stored arrays and
	/// TotalQuantity untouched. Clear methods set it false before blanking. The scheme handlers set
	/// it true again only after restoring stored text.
	/// </summary>
	public static bool clearInputFlag;

	/// <summary>
	/// Stored text for each cell, with the same index as its cell. Null means the slot was never
	/// stored, and null or empty text counts as zero. ResetNext or ResetBox replaces these arrays
	/// outright.
	/// </summary>
	public static string[] _1st_2ndPositionInputs, _2nd_3rdPositionInputs, _1st_3rdPositionInputs, positionInputs, boxInputs, boxCombinationInputs;

	/// <summary>
	/// Both are 10 by 72: one row per first digit of a sequence and one column per sequence cell.
	/// sequenceNames holds only the labels built by GetSequenceTexts.
	/// </summary>
	public static string[,] sequenceNames, sequenceInputs;

	/// <summary>
	/// Filled in Start from tagged scene objects sorted by name, so a cell's index is its place in
	/// that sort.
	/// </summary>
	public static GameObject[] _1st2nd3rdPositionText, _1st2nd3rdPositionInputFields, sequenceInputFields, sequenceText, boxInputfields, boxCombinationInputFields, boxTexts;

	/// <summary>
	/// Assigned in order to boxTexts in Start, so this array needs at least as many entries as
	/// there are BoxText objects.
	/// </summary>
	public static string[] boxLabels = { "128", "129", "12Z", "13Z", "14Z", "123", "124", "125", "126", "127", "137", "138", "139", "149", "159", "15Z", "16Z", "134", "135", "136", "146", "147", "148", "158", "168", "169", "179", "17Z", "18Z", "145", "236", "156", "157", "167", "23Z", "178", "25Z", "189", "234", "19Z", "245", "237", "238", "239", "249", "24Z", "269", "26Z", "27Z", "235", "29Z", "246", "247", "248", "258", "259", "278", "279", "289", "28Z", "38Z", "345", "256", "257", "267", "268", "34Z", "35Z", "36Z", "37Z", "47Z", "39Z", "346", "347", "348", "349", "359", "369", "379", "389", "489", "48Z", "49Z", "356", "357", "358", "368", "378", "45Z", "46Z", "56Z", "57Z", "58Z", "59Z", "456", "367", "458", "459", "469", "479", "579", "589", "67Z", "68Z", "69Z", "457", "467", "468", "478", "569", "678", "679", "689", "789", "78Z", "79Z", "89Z", "567", "568", "578" };

	/// <summary>
	/// Ten labels for each of the three places, with Z in place of 10 as in the label builders
	/// below.
	/// </summary>
	public static string[] positionText = { "1--", "2--", "3--", "4--", "5--", "6--", "7--", "8--", "9--", "Z--", "-1-", "-2-", "-3-", "-4-", "-5-", "-6-", "-7-", "-8-", "-9-", "-Z-", "--1", "--2", "--3", "--4", "--5", "--6", "--7", "--8", "--9", "--Z" };

	void Start()
	{
		playModeScript = this;
		// ResetNext and ResetBox must run before any listener can fire, because the handlers index
		// into the arrays they allocate. sequenceNames must also exist before GetSequenceTexts
		// writes into it.
		ResetNext();
		ResetBox();
		sequenceNames = new string[10, 72];
		GetSequenceTexts();
		clearInputFlag = true;
		// Set before any listener is added below, so this does not run the 1st-2nd handler
		// registered in this method.
		_1st2ndPositionToggle.isOn = true;
		// OrderBy with a string key uses the default string comparer, so a name such as "10" sorts
		// before "2". Cells and labels must be named so that this order matches the grid layout
		// the handlers assume.
		_1st2nd3rdPositionText = GameObject.FindGameObjectsWithTag("1st2nd3rdText").OrderBy(gameObj => gameObj.name).ToArray();
		_1st2nd3rdPositionInputFields = GameObject.FindGameObjectsWithTag("1st2nd3rdInputField").OrderBy(gameObj => gameObj.name).ToArray();
		sequenceInputFields = GameObject.FindGameObjectsWithTag("SequenceInputField").OrderBy(gameObj => gameObj.name).ToArray();
		sequenceText = GameObject.FindGameObjectsWithTag("SequenceText").OrderBy(gameObj => gameObj.name).ToArray();
		boxInputfields = GameObject.FindGameObjectsWithTag("BoxInputField").OrderBy(gameObj => gameObj.name).ToArray();
		// Ordered by each name's integer value, unlike the other lookups. A name that
		// Convert.ToInt32 can't read throws FormatException, which stops Start.
		boxCombinationInputFields = GameObject.FindGameObjectsWithTag("BoxCombinationsInputField").OrderBy(gameObj => Convert.ToInt32(gameObj.name)).ToArray();
		boxTexts = GameObject.FindGameObjectsWithTag("BoxText").OrderBy(gameObj => gameObj.name).ToArray();
		_1st2ndPositionToggle.onValueChanged.AddListener(a => _1st_2ndPositionToggleOnValueChanged(_1st2ndPositionToggle));
		_2nd3rdPositionToggle.onValueChanged.AddListener(a => _2nd_3rdPositionToggleOnValueChanged(_2nd3rdPositionToggle));
		_1st3rdPositionToggle.onValueChanged.AddListener(a => _1st_3rdPositionToggleOnValueChanged(_1st3rdPositionToggle));
		sequenceToggle.onValueChanged.AddListener(a => SequenceToggleOnValueChanged(sequenceToggle));
		positionToggle.onValueChanged.AddListener(a => PositionToggleOnValueChanged(positionToggle));
		boxToggle.onValueChanged.AddListener(a => BoxToggleClick(boxToggle));
		boxCombToggle.onValueChanged.AddListener(a => BoxCombinationsToggleClick(boxCombToggle));
		nextButton.onClick.AddListener(() => NextButtonOnclick());
		boxButton.onClick.AddListener(() => BoxButtonOnclick());
		mainButton.onClick.AddListener(() => MainButtonOnclick());
		// The loop runs over the vertical headers. Horizontal headers and lucky-pick buttons are
		// wired only for indices that also fall within their own arrays. Copying the loop variable
		// into j gives each lambda its own index, since every closure would otherwise share the
		// one loop variable.
		for (int hor = 0; hor < _1st2nd3rdPositionVerticalInputFields.Length; hor++)
		{
			int j = hor;
			_1st2nd3rdPositionVerticalInputFields[j].onValueChanged.AddListener(a => _1st2nd3rdPositionVerticalInputFieldsValueChanged(j));
			if (j < _1st2nd3rdPositionHorizontalInputFields.Length)
			{
				_1st2nd3rdPositionHorizontalInputFields[j].onValueChanged.AddListener(a => _1st2nd3rdPositionHorizontalInputFieldsValueChanged(j));
				if (j < luckyPickButtons.Length)
				{
					// A lucky-pick button's name is its pick count, so a button named "5" calls
					// LuckyPick(5). The name is parsed on each click, so a non-numeric name throws
					// at that point.
					luckyPickButtons[j].onClick.AddListener(() => LuckyPick(int.Parse((luckyPickButtons[j].gameObject).name)));
				}
			}
		}
		for (int ver = 0; ver < sequenceVerticalInputFields.Length; ver++)
		{
			int j = ver;
			sequenceVerticalInputFields[j].onValueChanged.AddListener(a => SequenceVerticalInputFieldsValueChanged(j));
			if (j < sequenceHorizontalInputFields.Length)
			{
				sequenceHorizontalInputFields[j].onValueChanged.AddListener(a => SequenceHorizontalInputFieldsValueChanged(j));
			}
		}
		for (int toggle = 0; toggle < sequenceToggles.Length; toggle++)
		{
			int j = toggle;
			sequenceToggles[j].onValueChanged.AddListener(a => SequenceSubTogglesOnValueChanged(j));
		}
		for (int hor = 0; hor < boxVerticalInputFields.Length; hor++)
		{
			int j = hor;
			boxVerticalInputFields[j].onValueChanged.AddListener(a => BoxVerticalInputFieldsValueChanged(j));
			if (j < boxHorizontalInputFields.Length)
			{
				boxHorizontalInputFields[j].onValueChanged.AddListener(a => BoxHorizontalInputFieldsValueChanged(j));
			}
		}
		for (int box = 0; box < boxTexts.Length; box++)
		{
			// Labels go to the box texts in name order. Example: the first BoxText object gets
			// "128".
			boxTexts[box].GetComponent<Text>().text = boxLabels[box];
		}
		for (int input = 0; input < _1st2nd3rdPositionInputFields.Length; input++)
		{
			int j = input;
			_1st2nd3rdPositionInputFields[j].GetComponent<InputField>().onValueChanged.AddListener(a => _1st2nd3rdPositionInputFieldsValueChanged(j));
		}
		for (int input = 0; input < sequenceInputFields.Length; input++)
		{
			int j = input;
			sequenceInputFields[j].GetComponent<InputField>().onValueChanged.AddListener(a => SequenceInputFieldsValueChanged(j));
		}
		for (int input = 0; input < positionInputFields.Length; input++)
		{
			int j = input;
			positionInputFields[j].onValueChanged.AddListener(a => PositionInputFieldsValueChanged(j));
		}
		for (int input = 0; input < boxInputfields.Length; input++)
		{
			int j = input;
			boxInputfields[j].GetComponent<InputField>().onValueChanged.AddListener(a => BoxInputFieldsValueChanged(j));
		}
		// Only odd-indexed combination fields get a handler. Each handler also reads and stores
		// the even field just before it.
		for (int input = 0; input < boxCombinationInputFields.Length; input++)
		{
			if (input % 2 != 0)
			{
				int j = input;
				boxCombinationInputFields[j].GetComponent<InputField>().onValueChanged.AddListener(a => BoxCombinationInputFieldsValueChanged(j));
			}
		}
		// Only the two-place grid stays visible at start, and the play-mode group is hidden.
		controlGridSequence.SetActive(false);
		controlGridPosition.SetActive(false);
		controlGridBox.SetActive(false);
		controlGridBoxCombinations.SetActive(false);
		DerbyMainScript.mainScript.playModeGroup.SetActive(false);
		// Calls the first sub-toggle's handler directly, so activeSequenceToggle starts at 0. If
		// that toggle is on, the labels for first digit 1 are written.
		SequenceSubTogglesOnValueChanged(0);
	}

	void Update()
	{
		// Keys are read only while DerbyMainScript.eventFlag is true. PageDown and PageUp step
		// through the schemes, and AltGr with B, N or M acts like the Box, Next and Main buttons.
		// At most one branch runs per frame.
		if (DerbyMainScript.eventFlag)
		{
			if (Input.GetKeyDown(KeyCode.PageDown))
			{
				PlayModeDownNavigation();
			}
			else if (Input.GetKeyDown(KeyCode.PageUp))
			{
				PlayModeUpNavigation();
			}
			else if (Input.GetKey(KeyCode.AltGr) && Input.GetKeyDown(KeyCode.B))
			{
				BoxButtonOnclick();
			}
			else if (Input.GetKey(KeyCode.AltGr) && Input.GetKeyDown(KeyCode.N))
			{
				NextButtonOnclick();
			}
			else if (Input.GetKey(KeyCode.AltGr) && Input.GetKeyDown(KeyCode.M))
			{
				MainButtonOnclick();
			}
		}
	}

	/// <summary>
	/// Copies the header text into every ninth cell, starting at row, which is one column of the
	/// 9-wide grid. Example: row 2 writes cells 2, 11, 20 and so on up to 83 of 90. Each write
	/// fires that cell's handler, so the total follows the copy. The limit is raised by one around
	/// the assignment and put back afterwards.
	/// </summary>
	private void _1st2nd3rdPositionHorizontalInputFieldsValueChanged(int row)
	{
		for (int i = row; i < _1st2nd3rdPositionInputFields.Length; i += 9)
		{
			_1st2nd3rdPositionInputFields[i].GetComponent<InputField>().characterLimit++;
			_1st2nd3rdPositionInputFields[i].GetComponent<InputField>().text = _1st2nd3rdPositionHorizontalInputFields[row].text;
			_1st2nd3rdPositionInputFields[i].GetComponent<InputField>().characterLimit--;
		}
	}

	/// <summary>
	/// Writes the header text into the nine consecutive cells of one row. Example: row 3 covers
	/// cells 27 to 35, whose labels from _1st2nd3rdPositionTextChange all pair the digit 4 with
	/// another digit.
	/// </summary>
	private void _1st2nd3rdPositionVerticalInputFieldsValueChanged(int row)
	{
		int j = 9;
		for (int i = row * j; i < row * j + j; i++)
		{
			_1st2nd3rdPositionInputFields[i].GetComponent<InputField>().characterLimit++;
			_1st2nd3rdPositionInputFields[i].GetComponent<InputField>().text = _1st2nd3rdPositionVerticalInputFields[row].text;
			_1st2nd3rdPositionInputFields[i].GetComponent<InputField>().characterLimit--;
		}
	}

	/// <summary>
	/// Keeps TotalQuantity equal to the sum of stored quantities. The three two-place schemes share
	/// one grid of 90 fields but keep separate arrays, so CurrentScheme picks the array this edit
	/// belongs to. Example: stored "3" and new text "5": the total drops by 3, the array takes "5",
	/// and the total rises by 5, a net of +2. If int.Parse can't read the new text, it throws
	/// FormatException after the subtraction and the store have already happened.
	/// </summary>
	private void _1st2nd3rdPositionInputFieldsValueChanged(int input)
	{
		if (clearInputFlag)
		{
			switch (DerbyMainScript.CurrentScheme)
			{
				case BettingScheme._1st2ndPosition:
					DerbyMainScript.TotalQuantity -= int.Parse(_1st_2ndPositionInputs[input] == null || _1st_2ndPositionInputs[input] == string.Empty ? "0" : _1st_2ndPositionInputs[input]);
					_1st_2ndPositionInputs[input] = _1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text;
					DerbyMainScript.TotalQuantity += int.Parse(_1st_2ndPositionInputs[input] == null || _1st_2ndPositionInputs[input] == string.Empty ? "0" : _1st_2ndPositionInputs[input]);
					break;
				case BettingScheme._2nd3rdPosition:
					DerbyMainScript.TotalQuantity -= int.Parse(_2nd_3rdPositionInputs[input] == null || _2nd_3rdPositionInputs[input] == string.Empty ? "0" : _2nd_3rdPositionInputs[input]);
					_2nd_3rdPositionInputs[input] = _1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text;
					DerbyMainScript.TotalQuantity += int.Parse(_2nd_3rdPositionInputs[input] == null || _2nd_3rdPositionInputs[input] == string.Empty ? "0" : _2nd_3rdPositionInputs[input]);
					break;
				case BettingScheme._1st3rdPosition:
					DerbyMainScript.TotalQuantity -= int.Parse(_1st_3rdPositionInputs[input] == null || _1st_3rdPositionInputs[input] == string.Empty ? "0" : _1st_3rdPositionInputs[input]);
					_1st_3rdPositionInputs[input] = _1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text;
					DerbyMainScript.TotalQuantity += int.Parse(_1st_3rdPositionInputs[input] == null || _1st_3rdPositionInputs[input] == string.Empty ? "0" : _1st_3rdPositionInputs[input]);
					break;
			}
		}
	}

	/// <summary>
	/// Same bookkeeping for the 72 sequence cells. Values go into the sequenceInputs row chosen by
	/// activeSequenceToggle, so each first digit keeps its own quantities.
	/// </summary>
	private void SequenceInputFieldsValueChanged(int input)
	{
		if (clearInputFlag)
		{
			DerbyMainScript.TotalQuantity -= int.Parse(sequenceInputs[activeSequenceToggle, input] == null || sequenceInputs[activeSequenceToggle, input] == string.Empty ? "0" : sequenceInputs[activeSequenceToggle, input]);
			sequenceInputs[activeSequenceToggle, input] = sequenceInputFields[input].GetComponent<InputField>().text;
			DerbyMainScript.TotalQuantity += int.Parse(sequenceInputs[activeSequenceToggle, input] == null || sequenceInputs[activeSequenceToggle, input] == string.Empty ? "0" : sequenceInputs[activeSequenceToggle, input]);
		}
	}

	/// <summary>
	/// Same subtract, store and add bookkeeping for the 30 position cells.
	/// </summary>
	private void PositionInputFieldsValueChanged(int input)
	{
		if (clearInputFlag)
		{
			DerbyMainScript.TotalQuantity -= int.Parse(positionInputs[input] == null || positionInputs[input] == string.Empty ? "0" : positionInputs[input]);
			positionInputs[input] = positionInputFields[input].GetComponent<InputField>().text;
			DerbyMainScript.TotalQuantity += int.Parse(positionInputs[input] == null || positionInputs[input] == string.Empty ? "0" : positionInputs[input]);
		}
	}

	/// <summary>
	/// Same bookkeeping for the box cells, stored in boxInputs.
	/// </summary>
	private void BoxInputFieldsValueChanged(int input)
	{
		if (clearInputFlag)
		{
			DerbyMainScript.TotalQuantity -= int.Parse(boxInputs[input] == null || boxInputs[input] == string.Empty ? "0" : boxInputs[input]);
			boxInputs[input] = boxInputfields[input].GetComponent<InputField>().text;
			DerbyMainScript.TotalQuantity += int.Parse(boxInputs[input] == null || boxInputs[input] == string.Empty ? "0" : boxInputs[input]);
		}
	}

	/// <summary>
	/// Called only for odd indices. The total changes by the odd field alone, and the even field at
	/// input - 1 is stored beside it without being counted. Example: fields 4 and 5 hold "7" and
	/// "2", and slot 5 held "1". The total rises by 1, slot 4 becomes "7" and slot 5 becomes "2".
	/// An edit to the even field alone runs no handler, so it is stored only when its odd partner
	/// next changes.
	/// </summary>
	private void BoxCombinationInputFieldsValueChanged(int input)
	{
		if (clearInputFlag)
		{
			DerbyMainScript.TotalQuantity -= int.Parse(boxCombinationInputs[input] == null || boxCombinationInputs[input] == string.Empty ? "0" : boxCombinationInputs[input]);
			boxCombinationInputs[input - 1] = boxCombinationInputFields[input - 1].GetComponent<InputField>().text;
			boxCombinationInputs[input] = boxCombinationInputFields[input].GetComponent<InputField>().text;
			DerbyMainScript.TotalQuantity += int.Parse(boxCombinationInputs[input] == null || boxCombinationInputs[input] == string.Empty ? "0" : boxCombinationInputs[input]);
		}
	}

	/// <summary>
	/// Column copy for the 8-wide sequence grid. Example: row 1 writes cells 1, 9, 17 and so on up
	/// to 65 of 72.
	/// </summary>
	private void SequenceHorizontalInputFieldsValueChanged(int row)
	{
		for (int i = row; i < sequenceInputFields.Length; i += 8)
		{
			sequenceInputFields[i].GetComponent<InputField>().characterLimit++;
			sequenceInputFields[i].GetComponent<InputField>().text = sequenceHorizontalInputFields[row].text;
			sequenceInputFields[i].GetComponent<InputField>().characterLimit--;
		}
	}

	/// <summary>
	/// Row copy for the sequence grid. Example: row 2 writes the eight cells 16 to 23.
	/// </summary>
	private void SequenceVerticalInputFieldsValueChanged(int row)
	{
		int j = 8;
		for (int i = row * j; i < row * j + j; i++)
		{
			sequenceInputFields[i].GetComponent<InputField>().characterLimit++;
			sequenceInputFields[i].GetComponent<InputField>().text = sequenceVerticalInputFields[row].text;
			sequenceInputFields[i].GetComponent<InputField>().characterLimit--;
		}
	}

	/// <summary>
	/// Column copy for the 10-wide box grid. Example: row 0 writes cells 0, 10, 20 and so on up to
	/// 110 when there are 120 cells.
	/// </summary>
	private void BoxHorizontalInputFieldsValueChanged(int row)
	{
		for (int i = row; i < boxInputfields.Length; i += 10)
		{
			boxInputfields[i].GetComponent<InputField>().characterLimit++;
			boxInputfields[i].GetComponent<InputField>().text = boxHorizontalInputFields[row].text;
			boxInputfields[i].GetComponent<InputField>().characterLimit--;
		}
	}

	/// <summary>
	/// Row copy for the box grid. Example: row 4 writes cells 40 to 49.
	/// </summary>
	private void BoxVerticalInputFieldsValueChanged(int row)
	{
		int j = 10;
		for (int i = row * j; i < row * j + j; i++)
		{
			boxInputfields[i].GetComponent<InputField>().characterLimit++;
			boxInputfields[i].GetComponent<InputField>().text = boxVerticalInputFields[row].text;
			boxInputfields[i].GetComponent<InputField>().characterLimit--;
		}
	}

	/// <summary>
	/// On: makes this the current scheme, shows the shared two-place grid and lucky-pick panel,
	/// relabels the cells and reloads this scheme's stored text. Only non-null slots are written,
	/// so cells never stored stay blank. While the flag is false, as a clear leaves it, the reload
	/// does not add restored values to the total again; the flag is set true only after the loop.
	/// Off: blanks the grid with the flag false, which keeps the stored values for a later return.
	/// </summary>
	public void _1st_2ndPositionToggleOnValueChanged(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme._1st2ndPosition;
			HideAll();
			boxButton.gameObject.SetActive(true);
			controlGrid1To3Position.SetActive(true);
			luckyPick.SetActive(true);
			_1st2nd3rdPositionTextChange(DerbyMainScript.CurrentScheme);
			DerbyMainScript.eventSystem.SetSelectedGameObject((_1st2nd3rdPositionHorizontalInputFields[0]).gameObject);
			for (int input = 0; input < _1st_2ndPositionInputs.Length; input++)
			{
				if (_1st_2ndPositionInputs[input] != null)
				{
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().characterLimit++;
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text = _1st_2ndPositionInputs[input];
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			Clear1st2nd3rdPositionInputFields();
		}
	}

	/// <summary>
	/// Same pattern as the 1st-2nd handler, using _2nd_3rdPositionInputs and dash-first labels.
	/// </summary>
	public void _2nd_3rdPositionToggleOnValueChanged(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme._2nd3rdPosition;
			HideAll();
			boxButton.gameObject.SetActive(true);
			controlGrid1To3Position.SetActive(true);
			luckyPick.SetActive(true);
			_1st2nd3rdPositionTextChange(DerbyMainScript.CurrentScheme);
			DerbyMainScript.eventSystem.SetSelectedGameObject((_1st2nd3rdPositionHorizontalInputFields[0]).gameObject);
			for (int input = 0; input < _2nd_3rdPositionInputs.Length; input++)
			{
				if (_2nd_3rdPositionInputs[input] != null)
				{
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().characterLimit++;
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text = _2nd_3rdPositionInputs[input];
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			Clear1st2nd3rdPositionInputFields();
		}
	}

	/// <summary>
	/// Same pattern as the 1st-2nd handler, using _1st_3rdPositionInputs and labels with the dash
	/// in the middle.
	/// </summary>
	public void _1st_3rdPositionToggleOnValueChanged(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme._1st3rdPosition;
			HideAll();
			boxButton.gameObject.SetActive(true);
			controlGrid1To3Position.SetActive(true);
			luckyPick.SetActive(true);
			_1st2nd3rdPositionTextChange(DerbyMainScript.CurrentScheme);
			DerbyMainScript.eventSystem.SetSelectedGameObject((_1st2nd3rdPositionHorizontalInputFields[0]).gameObject);
			for (int input = 0; input < _1st_3rdPositionInputs.Length; input++)
			{
				if (_1st_3rdPositionInputs[input] != null)
				{
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().characterLimit++;
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text = _1st_3rdPositionInputs[input];
					_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			Clear1st2nd3rdPositionInputFields();
		}
	}

	/// <summary>
	/// While this scheme is on, lucky-pick button 6 is hidden, and the off branch shows it again.
	/// Stored sequence text is reloaded by the sub-toggle handler, not here, and the off branch
	/// does not blank the sequence grid.
	/// </summary>
	public void SequenceToggleOnValueChanged(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme.Sequence;
			HideAll();
			boxButton.gameObject.SetActive(true);
			controlGridSequence.SetActive(true);
			luckyPick.SetActive(true);
			luckyPickButtons[6].gameObject.SetActive(false);
			DerbyMainScript.eventSystem.SetSelectedGameObject(sequenceHorizontalInputFields[0].gameObject);
			clearInputFlag = true;
		}
		else
		{
			luckyPickButtons[6].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// val is the first digit's index, 0 to 9, shown as 1 to 9 or Z. On: the grid is blanked with
	/// the flag false and relabelled with every ordered pair of two other digits. It is then filled
	/// from that digit's row of sequenceInputs. Example for val 0: i = 1 gives "123" to "12Z" in
	/// cells 0 to 7, and i = 2 continues "132", "134". Nine values of i times eight values of j
	/// make 72 labels. activeSequenceToggle is updated even on the off call.
	/// </summary>
	private void SequenceSubTogglesOnValueChanged(int val)
	{
		activeSequenceToggle = val;
		if (sequenceToggles[val].isOn)
		{
			ClearSequenceInputFields();
			string num1;
			string num2;
			string num3;
			num1 = val + 1 == 10 ? "Z" : (val + 1).ToString();
			int tempI = 0;
			for (int i = 0; i < 10; i++)
			{
				if (i != val)
				{
					for (int j = 0; j < 10; j++)
					{
						if (i != j && j != val)
						{
							num3 = j + 1 == 10 ? "Z" : (j + 1).ToString();
							num2 = i + 1 == 10 ? "Z" : (i + 1).ToString();
							sequenceText[tempI].GetComponent<Text>().text = num1 + num2 + num3;
							tempI++;
						}
					}
				}
			}
			for (int i = 0; i < 72; i++)
			{
				if (sequenceInputs[val, i] != null)
				{
					sequenceInputFields[i].GetComponent<InputField>().characterLimit++;
					sequenceInputFields[i].GetComponent<InputField>().text = sequenceInputs[val, i];
					sequenceInputFields[i].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			DerbyMainScript.eventSystem.SetSelectedGameObject(sequenceHorizontalInputFields[0].gameObject);
		}
	}

	/// <summary>
	/// Position shows no lucky-pick panel, and LuckyPick has no case for it. Otherwise this uses
	/// the same reload-then-flag pattern over the 30 position cells.
	/// </summary>
	public void PositionToggleOnValueChanged(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme.Position;
			HideAll();
			boxButton.gameObject.SetActive(true);
			controlGridPosition.SetActive(true);
			DerbyMainScript.eventSystem.SetSelectedGameObject(positionInputFields[0].gameObject);
			for (int inp = 0; inp < positionInputs.Length; inp++)
			{
				if (positionInputs[inp] != null)
				{
					positionInputFields[inp].GetComponent<InputField>().characterLimit++;
					positionInputFields[inp].GetComponent<InputField>().text = positionInputs[inp];
					positionInputFields[inp].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			ClearPositionInputFields();
		}
	}

	public void BoxToggleClick(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme.Box;
			// The stored box quantities are restored first, and clearInputFlag is set to true
			// afterwards.
			HideAll();
			nextButton.gameObject.SetActive(true);
			controlGridBox.SetActive(true);
			luckyPick.SetActive(true);
			DerbyMainScript.eventSystem.SetSelectedGameObject(boxHorizontalInputFields[0].gameObject);
			// Bounded by both lengths, so slots or cells without a partner are skipped.
			for (int inp = 0; inp < boxInputs.Length && inp < boxInputfields.Length; inp++)
			{
				if (boxInputs[inp] != null)
				{
					boxInputfields[inp].GetComponent<InputField>().characterLimit++;
					boxInputfields[inp].GetComponent<InputField>().text = boxInputs[inp];
					boxInputfields[inp].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			// ClearBoxInputFields leaves the flag alone, so it is forced off here. Without this
			// line, blanking would run the handlers and erase the stored box quantities from both
			// boxInputs and the total.
			clearInputFlag = false;
			ClearBoxInputFields();
		}
	}

	/// <summary>
	/// Shows the combinations grid without a lucky-pick panel. The off branch relies on
	/// ClearBoxCombinationsInputFields turning the flag off itself.
	/// </summary>
	public void BoxCombinationsToggleClick(Toggle toggle)
	{
		if (toggle.isOn)
		{
			DerbyMainScript.mainScript.mouseClick.Play();
			DerbyMainScript.CurrentScheme = BettingScheme.BoxCombinations;
			HideAll();
			nextButton.gameObject.SetActive(true);
			controlGridBoxCombinations.SetActive(true);
			DerbyMainScript.eventSystem.SetSelectedGameObject(boxCombinationInputFields[0].gameObject);
			for (int inp = 0; inp < boxCombinationInputs.Length && inp < boxCombinationInputFields.Length; inp++)
			{
				if (boxCombinationInputs[inp] != null)
				{
					boxCombinationInputFields[inp].GetComponent<InputField>().characterLimit++;
					boxCombinationInputFields[inp].GetComponent<InputField>().text = boxCombinationInputs[inp];
					boxCombinationInputFields[inp].GetComponent<InputField>().characterLimit--;
				}
			}
			clearInputFlag = true;
		}
		else
		{
			ClearBoxCombinationsInputFields();
		}
	}

	/// <summary>
	/// Acts only from MainScheme or a box scheme. From a box scheme, ClearBoxScheme discards the
	/// box storage and zeroes TotalQuantity. The layout is set here explicitly because setting isOn
	/// to a value a toggle already has raises no event, so the 1st-2nd handler may not run.
	/// </summary>
	public void NextButtonOnclick()
	{
		if (DerbyMainScript.CurrentScheme == BettingScheme.MainScheme)
		{
			DerbyMainScript.mainScript.ClearMainScheme();
			DerbyMainScript.CurrentScheme = BettingScheme._1st2ndPosition;
			HideAll();
			boxButton.gameObject.SetActive(true);
			luckyPick.SetActive(true);
			toggleGroup2.gameObject.SetActive(false);
			toggleGroup1.gameObject.SetActive(true);
			_1st2ndPositionToggle.isOn = true;
			controlGrid1To3Position.SetActive(true);
			_1st2nd3rdPositionTextChange(DerbyMainScript.CurrentScheme);
			clearInputFlag = true;
		}
		else if (DerbyMainScript.CurrentScheme == BettingScheme.Box || DerbyMainScript.CurrentScheme == BettingScheme.BoxCombinations)
		{
			ClearBoxScheme();
			DerbyMainScript.CurrentScheme = BettingScheme._1st2ndPosition;
			HideAll();
			boxButton.gameObject.SetActive(true);
			luckyPick.SetActive(true);
			toggleGroup2.gameObject.SetActive(false);
			toggleGroup1.gameObject.SetActive(true);
			_1st2ndPositionToggle.isOn = true;
			controlGrid1To3Position.SetActive(true);
			_1st2nd3rdPositionTextChange(DerbyMainScript.CurrentScheme);
			clearInputFlag = true;
		}
	}

	/// <summary>
	/// Acts from any scheme outside the box pair. ClearNextScheme blanks the Next-group fields,
	/// replaces all their stored arrays and zeroes the total before the switch to Box.
	/// </summary>
	public void BoxButtonOnclick()
	{
		if (DerbyMainScript.CurrentScheme == BettingScheme._1st2ndPosition || DerbyMainScript.CurrentScheme == BettingScheme._2nd3rdPosition || DerbyMainScript.CurrentScheme == BettingScheme._1st3rdPosition || DerbyMainScript.CurrentScheme == BettingScheme.Sequence || DerbyMainScript.CurrentScheme == BettingScheme.Position || DerbyMainScript.CurrentScheme == BettingScheme.MainScheme)
		{
			ClearNextScheme();
			DerbyMainScript.CurrentScheme = BettingScheme.Box;
			HideAll();
			nextButton.gameObject.SetActive(true);
			luckyPick.SetActive(true);
			toggleGroup1.gameObject.SetActive(false);
			toggleGroup2.gameObject.SetActive(true);
			boxToggle.isOn = true;
			controlGridBox.SetActive(true);
			clearInputFlag = true;
		}
	}

	/// <summary>
	/// Discards both groups' storage, hides play mode and shows firstUI with a zero total. Nothing
	/// happens when the scheme is already MainScheme.
	/// </summary>
	public void MainButtonOnclick()
	{
		if (DerbyMainScript.CurrentScheme != BettingScheme.MainScheme)
		{
			ClearNextScheme();
			ClearBoxScheme();
			DerbyMainScript.CurrentScheme = BettingScheme.MainScheme;
			DerbyMainScript.mainScript.playModeGroup.SetActive(false);
			DerbyMainScript.mainScript.firstUI.SetActive(true);
			DerbyMainScript.TotalQuantity = 0;
		}
	}

	/// <summary>
	/// count is the number taken from the pressed button's name. Nothing changes while
	/// quantityInputField is empty, apart from the click sound and the message.
	/// </summary>
	public void LuckyPick(int count)
	{
		DerbyMainScript.mainScript.mouseClick.Play();
		if (quantityInputField.text != string.Empty)
		{
			int[] tempArray;
			string tempText = quantityInputField.text;
			switch (DerbyMainScript.CurrentScheme)
			{
				case BettingScheme._1st2ndPosition:
					// KRandom.GenerateRandom supplies the cell indices. It must return at least
					// count of them, since tempArray is read for every index below count.
					tempArray = KRandom.GenerateRandom(count, 0, _1st2nd3rdPositionInputFields.Length).ToArray();
					Clear1st2nd3rdPositionInputFields();
					// The grid was blanked with the flag off, so the stored values are still
					// counted; they are subtracted here by hand. Slots become "0" rather than
					// null, so a later reload writes "0" back into every cell.
					for (int input = 0; input < _1st_2ndPositionInputs.Length; input++)
					{
						DerbyMainScript.TotalQuantity -= int.Parse(_1st_2ndPositionInputs[input] == null || _1st_2ndPositionInputs[input] == string.Empty ? "0" : _1st_2ndPositionInputs[input]);
						_1st_2ndPositionInputs[input] = "0";
					}
					// The flag is turned on before writing, so each picked cell's handler adds the
					// quantity. Example: quantity "4" in five picked cells adds 4 per cell.
					clearInputFlag = true;
					for (int input = 0; input < count; input++)
					{
						InputField inputField = _1st2nd3rdPositionInputFields[tempArray[input]].GetComponent<InputField>();
						inputField.characterLimit++;
						inputField.text = tempText;
						inputField.characterLimit--;
					}
					break;
				case BettingScheme._2nd3rdPosition:
					tempArray = KRandom.GenerateRandom(count, 0, _1st2nd3rdPositionInputFields.Length).ToArray();
					Clear1st2nd3rdPositionInputFields();
					for (int input = 0; input < _2nd_3rdPositionInputs.Length; input++)
					{
						DerbyMainScript.TotalQuantity -= int.Parse(_2nd_3rdPositionInputs[input] == null || _2nd_3rdPositionInputs[input] == string.Empty ? "0" : _2nd_3rdPositionInputs[input]);
						_2nd_3rdPositionInputs[input] = "0";
					}
					clearInputFlag = true;
					for (int input = 0; input < count; input++)
					{
						InputField inputField = _1st2nd3rdPositionInputFields[tempArray[input]].GetComponent<InputField>();
						inputField.characterLimit++;
						inputField.text = tempText;
						inputField.characterLimit--;
					}
					break;
				case BettingScheme._1st3rdPosition:
					tempArray = KRandom.GenerateRandom(count, 0, _1st2nd3rdPositionInputFields.Length).ToArray();
					Clear1st2nd3rdPositionInputFields();
					for (int input = 0; input < _1st_3rdPositionInputs.Length; input++)
					{
						DerbyMainScript.TotalQuantity -= int.Parse(_1st_3rdPositionInputs[input] == null || _1st_3rdPositionInputs[input] == string.Empty ? "0" : _1st_3rdPositionInputs[input]);
						_1st_3rdPositionInputs[input] = "0";
					}
					clearInputFlag = true;
					for (int input = 0; input < count; input++)
					{
						InputField inputField = _1st2nd3rdPositionInputFields[tempArray[input]].GetComponent<InputField>();
						inputField.characterLimit++;
						inputField.text = tempText;
						inputField.characterLimit--;
					}
					break;
				case BettingScheme.Sequence:
					tempArray = KRandom.GenerateRandom(count, 0, sequenceInputFields.Length).ToArray();
					ClearSequenceInputFields();
					// Only non-null slots in the active digit's row are touched, so cells never
					// stored stay null rather than "0".
					for (int input = 0; input < 72; input++)
					{
						if (sequenceInputs[activeSequenceToggle, input] != null)
						{
							DerbyMainScript.TotalQuantity -= int.Parse(sequenceInputs[activeSequenceToggle, input] == null || sequenceInputs[activeSequenceToggle, input] == string.Empty ? "0" : sequenceInputs[activeSequenceToggle, input]);
							sequenceInputs[activeSequenceToggle, input] = "0";
						}
					}
					clearInputFlag = true;
					for (int input = 0; input < count; input++)
					{
						InputField inputField = sequenceInputFields[tempArray[input]].GetComponent<InputField>();
						inputField.characterLimit++;
						inputField.text = tempText;
						inputField.characterLimit--;
					}
					break;
				case BettingScheme.Box:
					tempArray = KRandom.GenerateRandom(count, 0, boxInputfields.Length).ToArray();
					// ClearBoxInputFields leaves the flag as the Box scheme set it, true, so
					// blanking each cell runs its handler. The handler subtracts the stored
					// quantity and stores empty text, which is why no manual loop is needed here.
					ClearBoxInputFields();
					clearInputFlag = true;
					for (int input = 0; input < count; input++)
					{
						InputField inputField = boxInputfields[tempArray[input]].GetComponent<InputField>();
						inputField.characterLimit++;
						inputField.text = tempText;
						inputField.characterLimit--;
					}
					break;
			}
		}
		else
		{
			MessageBox.Show("Please enter the QUANTITY!");
		}
	}

	/// <summary>
	/// Blanks every Next-group field with the flag off, then ResetNext replaces their stored arrays
	/// and zeroes the total. The flag is left false.
	/// </summary>
	public void ClearNextScheme()
	{
		Clear1st2nd3rdPositionInputFields();
		ClearSequenceInputFields();
		ClearPositionInputFields();
		ResetNext();
	}

	/// <summary>
	/// Header fields are blanked too. Their change handlers copy empty text into cells, all while
	/// the flag is off, and the flag stays false until a caller sets it true.
	/// </summary>
	public void Clear1st2nd3rdPositionInputFields()
	{
		clearInputFlag = false;
		for (int input = 0; input < _1st2nd3rdPositionHorizontalInputFields.Length; input++)
		{
			_1st2nd3rdPositionHorizontalInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
		for (int input = 0; input < _1st2nd3rdPositionVerticalInputFields.Length; input++)
		{
			_1st2nd3rdPositionVerticalInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
		for (int input = 0; input < _1st2nd3rdPositionInputFields.Length; input++)
		{
			_1st2nd3rdPositionInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
	}

	/// <summary>
	/// sequenceInputs is not touched, so all ten digit rows survive the blanking.
	/// </summary>
	public void ClearSequenceInputFields()
	{
		clearInputFlag = false;
		for (int input = 0; input < sequenceHorizontalInputFields.Length; input++)
		{
			sequenceHorizontalInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
		for (int input = 0; input < sequenceVerticalInputFields.Length; input++)
		{
			sequenceVerticalInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
		for (int input = 0; input < sequenceInputFields.Length; input++)
		{
			sequenceInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
	}

	/// <summary>
	/// Blanks the 30 position cells with the flag off, leaving positionInputs as they are.
	/// </summary>
	public void ClearPositionInputFields()
	{
		clearInputFlag = false;
		for (int input = 0; input < positionInputFields.Length; input++)
		{
			positionInputFields[input].text = string.Empty;
		}
	}

	/// <summary>
	/// ClearBoxInputFields runs with whatever flag is current. If the flag is true, its blanking
	/// updates boxInputs and the total, but ResetBox then replaces both anyway.
	/// </summary>
	public void ClearBoxScheme()
	{
		ClearBoxInputFields();
		ClearBoxCombinationsInputFields();
		ResetBox();
	}

	/// <summary>
	/// Unlike the other Clear methods, this one leaves clearInputFlag unchanged. BoxToggleClick's
	/// off branch turns the flag off first to keep stored values, while LuckyPick leaves it on so
	/// that they are reset.
	/// </summary>
	public void ClearBoxInputFields()
	{
		for (int input = 0; input < boxInputfields.Length; input++)
		{
			boxInputfields[input].GetComponent<InputField>().text = string.Empty;
		}
		for (int input = 0; input < boxHorizontalInputFields.Length; input++)
		{
			boxHorizontalInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
		for (int input = 0; input < boxVerticalInputFields.Length; input++)
		{
			boxVerticalInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
	}

	public void ClearBoxCombinationsInputFields()
	{
		// Every field is cleared with the flag off, so the stored values and the total are kept.
		clearInputFlag = false;
		for (int input = 0; input < boxCombinationInputFields.Length; input++)
		{
			boxCombinationInputFields[input].GetComponent<InputField>().text = string.Empty;
		}
	}

	/// <summary>
	/// PageDown order: 1st-2nd, 2nd-3rd, 1st-3rd, Sequence, Position, and separately Box to
	/// BoxCombinations. Position and BoxCombinations are ends. Setting isOn runs the target
	/// toggle's handler, which performs the switch.
	/// </summary>
	public void PlayModeDownNavigation()
	{
		switch (DerbyMainScript.CurrentScheme)
		{
			case BettingScheme._1st2ndPosition:
				_2nd3rdPositionToggle.isOn = true;
				break;
			case BettingScheme._2nd3rdPosition:
				_1st3rdPositionToggle.isOn = true;
				break;
			case BettingScheme._1st3rdPosition:
				sequenceToggle.isOn = true;
				break;
			case BettingScheme.Sequence:
				positionToggle.isOn = true;
				break;
			case BettingScheme.Box:
				boxCombToggle.isOn = true;
				break;
		}
	}

	/// <summary>
	/// PageUp walks the same orders in reverse, with 1st-2nd and Box as the ends.
	/// </summary>
	public void PlayModeUpNavigation()
	{
		switch (DerbyMainScript.CurrentScheme)
		{
			case BettingScheme._2nd3rdPosition:
				_1st2ndPositionToggle.isOn = true;
				break;
			case BettingScheme._1st3rdPosition:
				_2nd3rdPositionToggle.isOn = true;
				break;
			case BettingScheme.Sequence:
				_1st3rdPositionToggle.isOn = true;
				break;
			case BettingScheme.Position:
				sequenceToggle.isOn = true;
				break;
			case BettingScheme.BoxCombinations:
				boxToggle.isOn = true;
				break;
		}
	}

	/// <summary>
	/// Hides every grid and both navigation buttons. Callers then turn on what the new scheme
	/// needs.
	/// </summary>
	public void HideAll()
	{
		controlGrid1To3Position.SetActive(false);
		luckyPick.SetActive(false);
		controlGridSequence.SetActive(false);
		controlGridPosition.SetActive(false);
		controlGridBox.SetActive(false);
		controlGridBoxCombinations.SetActive(false);
		nextButton.gameObject.SetActive(false);
		boxButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds 90 labels from ordered pairs of distinct digits, showing index 9 as Z, and the scheme
	/// chooses where the dash goes. Example: i = 0, j = 1 is label 0, written "12-", "-12" or
	/// "1-2". i = 9, j = 8 is label 89, "Z9-" for 1st-2nd.
	/// </summary>
	public void _1st2nd3rdPositionTextChange(BettingScheme bettingScheme)
	{
		string num1;
		string num2;
		int tempI = 0;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				if (i != j)
				{
					num1 = i != 9 ? (i + 1).ToString() : "Z";
					num2 = j != 9 ? (j + 1).ToString() : "Z";
					switch (bettingScheme)
					{
						case BettingScheme._1st2ndPosition:
							_1st2nd3rdPositionText[tempI].GetComponent<Text>().text = num1 + num2 + "-";
							break;
						case BettingScheme._2nd3rdPosition:
							_1st2nd3rdPositionText[tempI].GetComponent<Text>().text = "-" + num1 + num2;
							break;
						case BettingScheme._1st3rdPosition:
							_1st2nd3rdPositionText[tempI].GetComponent<Text>().text = num1 + "-" + num2;
							break;
					}
					tempI++;
				}
			}
		}
	}

	/// <summary>
	/// Replaces the Next-group arrays: 90 ordered digit pairs for each two-place scheme, 10 by 72
	/// for sequences and 30 for positions. It also zeroes the whole total, including any box
	/// quantities counted in it.
	/// </summary>
	private void ResetNext()
	{
		_1st_2ndPositionInputs = new string[90];
		_2nd_3rdPositionInputs = new string[90];
		_1st_3rdPositionInputs = new string[90];
		sequenceInputs = new string[10, 72];
		positionInputs = new string[30];
		DerbyMainScript.TotalQuantity = 0;
	}

	/// <summary>
	/// Allocates 120 box slots and 60 combination slots, which form 30 even and odd pairs. It also
	/// zeroes the whole total.
	/// </summary>
	private void ResetBox()
	{
		boxInputs = new string[120];
		boxCombinationInputs = new string[60];
		DerbyMainScript.TotalQuantity = 0;
	}

	/// <summary>
	/// Uses the same enumeration as SequenceSubTogglesOnValueChanged, for all ten first digits,
	/// with tempI restarting at 0 for each digit. Example: loop1 = 9 gives "Z12" at column 0 and
	/// "Z98" at column 71.
	/// </summary>
	public static void GetSequenceTexts()
	{
		for (int loop1 = 0; loop1 < 10; loop1++)
		{
			string num1;
			string num2;
			string num3;
			num1 = loop1 + 1 == 10 ? "Z" : (loop1 + 1).ToString();
			int tempI = 0;
			for (int i = 0; i < 10; i++)
			{
				if (i != loop1)
				{
					for (int j = 0; j < 10; j++)
					{
						if (i != j && j != loop1)
						{
							num3 = j + 1 == 10 ? "Z" : (j + 1).ToString();
							num2 = i + 1 == 10 ? "Z" : (i + 1).ToString();
							sequenceNames[loop1, tempI] = num1 + num2 + num3;
							tempI++;
						}
					}
				}
			}
		}
	}
}
