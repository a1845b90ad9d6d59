/*
 * Keeps a registry of GUI forms built from prefabs under Resources, keyed by their load path, and
 * sends button clicks to handlers chosen by the clicked control's name. A form enters through
 * AddGUIObjectWithFullPath or AddGUIObject. These replace any form already under that path, parent
 * the new one under a lazily created root object, and walk its window's children to register
 * controls and hook each button to ButtonClicked. _GUIInventory and _guiKeyList are updated
 * together, and each loop over the list runs from the newest form to the oldest. Init must run
 * before clicks do anything, because it fills the name-to-handler table. The 5151 confirm handler
 * checks a typed name with CSBanString before asking the server to create a character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bitverse.Unity.Gui;
using UnityEngine;

namespace SMGUIManager
{
    public class GUIManager
    {
        #region 전역변수

        /// <summary>
        /// Maps a button GameObject's name to the ButtonClickHandler that runs when it is clicked.
        /// Several names share one handler.
        /// </summary>
        private Hashtable ButtonHandler;

        private static BitWindow FocusedWindow;

        // 이름목록
        private List<string> _guiKeyList;

        /// <summary>
        /// _GUIInventory and _guiKeyList always hold the same keys: the list records insertion
        /// order, which the dictionary does not provide, and every add, remove and clear touches
        /// both.
        /// </summary>
        private Dictionary<string, BitForm> _GUIInventory;
        /// <summary>
        /// Parent of every registered form. It is created on the first add and destroyed by
        /// AllClearGUIInventory.
        /// </summary>
        private GameObject _guiRoot;
        /// <summary>
        /// Set by Init so that InitButtonHandler runs only once. Hashtable.Add throws
        /// ArgumentException on a key that is already present, so a second run would throw.
        /// </summary>
        private bool IsInit;


        private static GUIManager instance;

        #endregion

        #region constructor

        /// <summary>
        /// Creates only the empty collections. No click handlers exist until Init is called.
        /// </summary>
        public GUIManager()
        {
            _guiKeyList = new List<string>();

            _GUIInventory = new Dictionary<string, BitForm>();

            ButtonHandler = new Hashtable();
        }



        #endregion

        #region Method

        /// <summary>
        /// The select, cancel and end buttons of windows 161 and 162 reuse the 160 handlers, and
        /// the 140 to 143 confirm buttons share one handler.
        /// </summary>
        void InitButtonHandler()
        {
            ButtonHandler.Add("5151_BTN_Confirm", new ButtonClickHandler(ButtonClicked_5151_BTN_Confirm));
            ButtonHandler.Add("160_BTN_Select", new ButtonClickHandler(ButtonClicked_160_BTN_Select));
            ButtonHandler.Add("161_BTN_Select", new ButtonClickHandler(ButtonClicked_160_BTN_Select));
            ButtonHandler.Add("162_BTN_Select", new ButtonClickHandler(ButtonClicked_160_BTN_Select));
            ButtonHandler.Add("160_BTN_Cancel", new ButtonClickHandler(ButtonClicked_160_BTN_Cancel));
            ButtonHandler.Add("160_BTN_End", new ButtonClickHandler(ButtonClicked_160_BTN_Cancel));
            ButtonHandler.Add("161_BTN_Cancel", new ButtonClickHandler(ButtonClicked_160_BTN_Cancel));
            ButtonHandler.Add("161_BTN_End", new ButtonClickHandler(ButtonClicked_160_BTN_Cancel));
            ButtonHandler.Add("162_BTN_Cancel", new ButtonClickHandler(ButtonClicked_160_BTN_Cancel));
            ButtonHandler.Add("162_BTN_End", new ButtonClickHandler(ButtonClicked_160_BTN_Cancel));
            ButtonHandler.Add("140_BTN_Confirm", new ButtonClickHandler(newButtonClicked_140_BTN_Confirm));
            ButtonHandler.Add("141_BTN_Confirm", new ButtonClickHandler(newButtonClicked_140_BTN_Confirm));
            ButtonHandler.Add("142_BTN_Confirm", new ButtonClickHandler(newButtonClicked_140_BTN_Confirm));
            ButtonHandler.Add("143_BTN_Confirm", new ButtonClickHandler(newButtonClicked_140_BTN_Confirm));
            ButtonHandler.Add("5153_BTN_Confirm", new ButtonClickHandler(ButtonClicked_5153_BTN_Confirm));
        }

        void ButtonClicked(BitControl source, ClickEventArgs e)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Button Clicked." + source.name);
            }
            // Clicks on buttons whose name has no entry are ignored. Before Init has run, this is
            // the case for every button.
            if (ButtonHandler.Contains(source.name))
            {
                Process_ButtonClickHandler(source);
            }
        }

        /// <summary>
        /// The cast holds because InitButtonHandler stores only ButtonClickHandler values.
        /// </summary>
        void Process_ButtonClickHandler(BitControl source)
        {
            ((ButtonClickHandler)ButtonHandler[source.name])(source);
        }

        delegate void ButtonClickHandler(BitControl source);

        public void ButtonClicked_5151_BTN_Confirm(BitControl source)
        {
            // The root is the parent of the clicked control's window. The lookups below search the
            // window found on that object by control type and name.
            GameObject go = GetRootGameObject(source);
            if (go == null)
            {
                return;
            }

            BitTextField btf = (BitTextField)GetControlByType(go, typeof(BitTextField), "5151_TXF_NameInput");

            BitLabel lbl = (BitLabel)GetControlByType(go, typeof(BitLabel), "5151_LBL_NotName");
            if (lbl == null)
            {
                return;
            }

            string txt = btf.Text;
            string[] strtxt = txt.Split(' ');

            // A space always produces two or more pieces: "ab cd" and " ab" both give two. So
            // names with a space are refused, and the button is enabled again for another try.
            if (strtxt.Length >= 2)
            {
                int iString = 3900041;
                string notNameString = GetStringFromStringTable(iString.ToString());

                lbl.Text = notNameString;
                source.Enabled = true;
            }
            else
            {
                // An empty field splits into one empty piece, so the length test below skips it
                // and nothing changes.
                txt = strtxt[0];

                if (txt.Length >= 1)
                {
                    string strIdtemp = txt;
                    // The field is emptied before the ban check, so the user types the name again
                    // whatever the outcome.
                    btf.Text = string.Empty;

                    // IsContainingBanName posts its own failure message on a match, so a banned
                    // name shows both that message and this label text.
                    if (CSBanString.Instance.IsContainingBanName(strIdtemp))
                    {
                        string libraryString = GetStringFromStringTable(3900040.ToString());
                        lbl.Text = libraryString;
                        source.Enabled = true;
                    }
                    else
                    {
                        // id 만들어 달라고 서버에 Request
                        if (CSUtils.IsDebug())
                            Debug.Log("아이디 만들어 달라고 서버에 요청했는데.....");

                        // The button stays disabled after the request is sent; only the refusal
                        // branches above turn it back on.
                        source.Enabled = false;
                        CSGameConnector.Instance.RequestMakeCharacter(strIdtemp, false);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same space and ban checks as the 5151 handler to its own text field and
        /// warning label. A clean name clears the field and disables the button, and no request is
        /// sent.
        /// </summary>
        public void ButtonClicked_5153_BTN_Confirm(BitControl source)
        {
            GameObject go = GetRootGameObject(source);
            if (go != null)
            {
                BitTextField btf = (BitTextField)GetControlByType(go, typeof(BitTextField), "5153_TXF_NameInput");
                BitLabel lbl = (BitLabel)GetControlByType(go, typeof(BitLabel), "5153_LBL_Warning");

                string txt = btf.Text;
                string[] strtxt = txt.Split(' ');

                if (strtxt.Length >= 2)
                {
                    int iString = 3900041;
                    string notNameString = GetStringFromStringTable(iString.ToString());

                    lbl.Text = notNameString;
                    source.Enabled = true;
                }
                else
                {
                    txt = strtxt[0];

                    if (txt.Length >= 1)
                    {
                        string strIdtemp = txt;
                        btf.Text = string.Empty;

                        if (CSBanString.Instance.IsContainingBanName(strIdtemp))
                        {
                            string libraryString = GetStringFromStringTable(3900040.ToString());
                            lbl.Text = libraryString;
                            source.Enabled = true;
                        }
                        else
                        {
                            BitWindow window = GetWindow(go);
                            source.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the "STR_STRING_KR" column for the given string ID. The handlers pass numeric IDs
        /// converted with ToString.
        /// </summary>
        public static string GetStringFromStringTable(string stringID)
        {
            return LanvoTra.StringManager.Instance.GetStringData(stringID, "STR_STRING_KR");
        }

        public void CheckInputKey()
        {
            if (Input.GetKeyDown(KeyCode.KeypadPlus) || Input.GetKeyDown(KeyCode.Plus))
            {
                // Each key press moves the time scale by 0.1, so three presses of plus starting
                // from 1 give about 1.3. Tab sets it back to 1.
                Time.timeScale += 0.1f;
                Debug.LogError("CurrTime scale : " + Time.timeScale);
            }
            else if (Input.GetKeyDown(KeyCode.KeypadMinus) || Input.GetKeyDown(KeyCode.Minus))
            {
                Time.timeScale -= 0.1f;
                Debug.LogError("CurrTime scale : " + Time.timeScale);
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                Time.timeScale = 1;
                Debug.LogError("CurrTime scale : " + Time.timeScale);
            }
        }

        public void TextFieldValueChanged(BitControl sender, ValueChangedEventArgs e)
        {

        }


        #region purchaseNaver
        void ButtonClicked_160_BTN_Select(BitControl source)
        {
            GameObject go = GetRootGameObject(source);
            if (go != null)
            {
                WinParameter parameter = (WinParameter)go.GetComponent(typeof(WinParameter));
                if (parameter != null)
                {
                }
            }
        }

        void ButtonClicked_160_BTN_Cancel(BitControl source)
        {
            GameObject go = GetRootGameObject(source);
            if (go != null)
            {
                WinParameter parameter = (WinParameter)go.GetComponent(typeof(WinParameter));
                if (parameter != null)
                {

                }
            }
        }
        void newButtonClicked_140_BTN_Confirm(BitControl source)
        {
            GameObject go = GetRootGameObject(source);
            if (go != null)
            {
                WinParameter parameter = (WinParameter)go.GetComponent(typeof(WinParameter));
                if (parameter != null)
                {

                }
            }
        }
        #endregion

        #endregion

        public static GUIManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GUIManager();
                }

                return instance;
            }
        }

        #region Method

        public void Init()
        {
            // Repeated calls return at once; only the first registers the click table.
            if (IsInit)
            {
                return;
            }

            InitButtonHandler();

            IsInit = true;
        }

        /// <summary>
        /// Passes a resolution change to each registered form's window, newest first.
        /// </summary>
        public void OnResizeResolution()
        {
            // linked list는 지우기가 많으므로 이쪽에서 역순으로..
            for (int i = _guiKeyList.Count - 1; i >= 0; i--)
            {
                BitForm form;
                if (_GUIInventory.TryGetValue(_guiKeyList[i], out form))
                {
                    form.SingleWindow.OnResizeResolution();
                }
            }
        }

        public void AllGUIFormDepthLow()
        {
            for (int i = _guiKeyList.Count - 1; i >= 0; i--)
            {
                BitForm form;
                if (_GUIInventory.TryGetValue(_guiKeyList[i], out form))
                {
                    // Only forms still at Default are lowered; forms set to any other depth keep
                    // it.
                    if (form.FormDepth == GUIDepth.Default)
                    {
                        form.FormDepth = GUIDepth.Bottom;
                    }
                }
            }
        }

        public BitWindow AddGUIObjectWithFullPath(string guiPath, long keyVar, long keyVarValue)
        {
            // The Resources path becomes both the registry key and the object's name, so later
            // lookups and deletion use the same string.
            GameObject loadPrefab = Resources.Load<GameObject>(guiPath);
            if (loadPrefab == null)
            {
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("CriticalError loadprefab is null " + guiPath);
                }

                return null;
            }

            GameObject newGO = GameObject.Instantiate(loadPrefab) as GameObject;
            if (newGO == null)
            {
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("CriticalError loadprefab2 is null " + guiPath);
                }

                return null;
            }

            // Returns null if loading or instantiation fails; otherwise it returns the new form's
            // window.
            return AddGUIObject(guiPath, newGO, keyVar, keyVarValue);
        }


        /// <summary>
        /// 프리팹이로다...
        /// </summary>
        /// <param name="GUIName"></param>
        /// <param name="go"></param>
        /// <param name="var"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        public BitWindow AddGUIObject(string GUIName, GameObject go, long var, long KeyValue)
        {
            if (go != null)
            {
                // DeleteGUIObject removes entries by form.name, and a component's name is its
                // GameObject's name. This rename makes the two match, so the entry can be found on
                // deletion.
                go.name = GUIName;
                return InitGUIObject(GUIName, go, var, KeyValue, true);
            }

            return null;
        }

        BitWindow InitGUIObject(string guiPath, GameObject go, long KeyVar, long KeyVarValue, bool IsUpdate)
        {
            // Destroys and unregisters any form already under this path, so each path holds at
            // most one form.
            RemoveGUI(guiPath);

            // An object without a BitForm, or whose form has no window, yields null and is not
            // registered.
            BitForm form = (BitForm)go.GetComponent(typeof(BitForm));

            if (form == null)
            {
                return null;
            }

            BitWindow window = form.SingleWindow;

            if (window == null)
            {
                return null;
            }

            window.PlayAudioOnCreate();
            window.IsStatic = false;
            window.Visible = true;
            window.StaticInitLocation = window.OriginLocation;

            if (!_GUIInventory.ContainsKey(guiPath))
            {
                if (_guiRoot == null)
                {
                    // Created only when needed, so it is built again on the first add after
                    // AllClearGUIInventory.
                    _guiRoot = new GameObject();
                    _guiRoot.name = "SGGUIRoot";
                }

                // GUI 최상위 부모에 SGGUIRoot붙여준다.
                form.gameObject.transform.parent = _guiRoot.transform;

                _GUIInventory.Add(guiPath, form);
                _guiKeyList.Add(guiPath);
            }

            // Runs after registration. It records the window's controls and hooks its buttons to
            // ButtonClicked.
            AddEventHandler(go);

            return window;
        }

        void AddEventHandler(GameObject go)
        {
            BitWindow window = GetWindow(go);

            AddEventHandlerExceptButton(window, window);
        }

        /// <summary>
        /// Window에 자식들을 순회하면서 핸들링을 붙인다
        /// </summary>
        /// <param name="window"></param>
        /// <param name="container"></param>
        public void AddEventHandlerExceptButton(BitWindow window, BitContainerControl container)
        {
            // Only direct children that carry a BitControl are visited, and recursion goes only
            // into BitGroup children. Controls under any other intermediate object are not
            // registered.
            for (int i = 0, imax = container.transform.childCount; i < imax; i++)
            {
                Transform tf = container.transform.GetChild(i);

                BitControl control = (BitControl)tf.GetComponent(typeof(BitControl));
                if (control != null)
                {
                    if (control is BitGroup)
                    {
                        // The contents of a group are registered before the group itself.
                        AddEventHandlerExceptButton(window, control as BitGroup);
                    }

                    window.AddDictionaryControl(control);

                    AddEventHanderOnControl(control);
                }
            }
        }

        public void AddEventHanderOnControl(BitControl c)
        {
            // Only buttons are hooked. Other controls are registered in the window but get no
            // click routing.
            if (c != null && c is BitButton)
            {
                BitButton bt = (BitButton)c;
                bt.ButtonClick += ButtonClicked;
            }
        }

        public BitWindow FindGUIWindow(string guiPath)
        {
            if (guiPath != null)
            {
                // if 관련 window 가 있으면

                if (_GUIInventory.ContainsKey(guiPath))
                {
                    // Returns the form's own window, because GetWindow checks for a BitForm first.
                    return GetWindow(_GUIInventory[guiPath].gameObject);
                }
            }
            return null;
        }

        public GameObject FindGUIObject(string guiPath)
        {
            if (guiPath != null)
            {
                if (_GUIInventory.ContainsKey(guiPath))
                {
                    return _GUIInventory[guiPath].gameObject;
                }
            }
            return null;
        }

        public void AllClearGUIInventory()
        {
            // Destroys every registered form and then the root, and empties both collections, so
            // the next add starts with a new root.
            foreach (BitForm GUI in _GUIInventory.Values)
            {
                if (GUI != null)
                {
                    GameObject.Destroy(GUI.gameObject, 0.0f);
                }
            }

            GameObject.Destroy(_guiRoot);
            _guiRoot = null;


            _guiKeyList.Clear();
            _GUIInventory.Clear();
        }


        public void DroawGUIInventory()
        {
            // 첫번째 화면 그림
            for (int i = _guiKeyList.Count - 1; i >= 0; i--)
            {
                BitForm form;
                if (_GUIInventory.TryGetValue(_guiKeyList[i], out form))
                {
                    if (form.gameObject.activeSelf)
                    {
                        form.OnDrawFormGUI();
                    }
                }
            }
        }

        public void RemoveGUI(string name)
        {
            // Unknown names are ignored. Unity's Destroy takes effect at the end of the frame, so
            // the object may still exist after this returns, though it is already out of the
            // registry.
            if (_GUIInventory.ContainsKey(name))
            {
                UnityEngine.GameObject.Destroy(_GUIInventory[name].gameObject);

                _GUIInventory.Remove(name);
                _guiKeyList.Remove(name);
            }
        }

        /// <summary>
        /// Needs both a window and a BitForm on the object; otherwise it returns false and leaves
        /// the registry unchanged. On success it plays the destroy audio, lets the form close,
        /// marks it as outside the manager, then destroys and unregisters it by name.
        /// </summary>
        public bool DeleteGUIObject(GameObject go, float itime)
        {
            if (go != null)
            {
                BitWindow window = GetWindow(go);
                BitForm form = (BitForm)go.GetComponent(typeof(BitForm));

                if (window != null && form != null)
                {
                    window.PlayAudioOnDestroy();

                    form.OnClose();

                    form.IsOutGUIManager = true;

                    RemoveGUI(form.name);

                    return true;
                }

            }

            return false;
        }

        public void DeleteAllGUIObject()
        {
            // Runs backwards because each deletion removes the current entry from _guiKeyList, and
            // indexes below i stay valid. Entries that DeleteGUIObject refuses remain listed.
            for (int i = _guiKeyList.Count - 1; i >= 0; i--)
            {
                DeleteGUIObject(_guiKeyList[i], 0.0f);
            }
        }

        public bool DeleteGUIObject(string GUIName, float itime)
        {
            if (GUIName != null)
            {
                // Resolves the registered path to its object; an unregistered name returns false.
                GameObject go = FindGUIObject(GUIName);

                if (go == null)
                {
                    return false;
                }

                return DeleteGUIObject(go, itime);
            }
            return false;
        }

        /// <summary>
        /// A BitForm comes first and its single window is returned. Otherwise a plain control gives
        /// the window it belongs to, and anything else gives null.
        /// </summary>
        public BitWindow GetWindow(GameObject go)
        {
            if (go != null)
            {
                BitForm form = (BitForm)go.GetComponent(typeof(BitForm));

                if (form != null)
                {
                    return form.SingleWindow;
                }
                else
                {
                    BitControl control = (BitControl)go.GetComponent(typeof(BitControl));
                    if (control != null)
                    {
                        return control.ParentWindow;
                    }
                }
            }

            return null;
        }

        public BitWindow GetWindow(BitControl source)
        {
            if (source == null)
            {
                return null;
            }

            return source.ParentWindow;
        }

        /// <summary>
        /// Callers pass the result back to GetWindow and GetControlByType, which look for a BitForm
        /// or BitControl on this parent object.
        /// </summary>
        public GameObject GetRootGameObject(BitControl source)
        {
            BitWindow window = GetWindow(source);

            if (window != null)
            {
                return window.transform.parent.gameObject;
            }

            return null;
        }

        public BitWindow GetWindow(string GUIName)
        {
            GameObject go = FindGUIObject(GUIName);
            if (go != null)
            {
                return GetWindow(go);
            }

            return null;
        }

        public BitControl GetControlByType(GameObject go, Type typeName)
        {
            BitWindow window = GetWindow(go);

            if (window != null)
            {
                return window.GetControlByType(typeName);
            }

            return null;
        }

        public BitControl GetControlByType(GameObject go, Type typeName, string name)
        {
            BitWindow window = GetWindow(go);

            BitControl control = null;
            if (window != null)
            {
                // Returns null when no window is found. The debug log fires only when go itself
                // was null.
                control = window.GetControlByType(typeName, name);
            }
            else if(go == null && CSUtils.IsDebug())
            {
                Debug.Log("GetControlByType 컨트롤 못찾음. go is null " + typeName + " " + name);
            }

            return control;
        }

        public void SetBtnEnable(string prefabName, string btnName, bool flag)
        {
            // Finds the form by its registered path. An unknown path or button name changes
            // nothing.
            GameObject go = FindGUIObject(prefabName);
            SetBtnEnable(go, btnName, flag);
        }

        public void SetBtnEnable(GameObject go, string btnName, bool flag)
        {
            if (go != null)
            {
                BitButton tempBtn = (BitButton)GetControlByType(go, typeof(BitButton), btnName);
                if (tempBtn != null)
                {
                    tempBtn.Enabled = flag;
                }
            }
        }

        public void Open5157_WIN_LoginSelect()
        {
        }
        #endregion
    }
}
