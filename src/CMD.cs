/*
 * Hidden debug panel: six quick clicks anywhere toggle it, and its OK button sets the level of the
 * skill whose table index is typed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMD : MonoBehaviour
{
    [SerializeField]
    private InputField inputFieldIndex;

    [SerializeField]
    private InputField inputFieldLevel;

    [SerializeField]
    private Button Ok;

    [SerializeField]
    private GameObject panel;

    public static CMD Instance
    {
        get
        {
            return instance;
        }
    }

    private static CMD instance;

    private void Awake()
    {
        // Only the first instance registers and is kept across scenes; later copies leave the
        // static untouched.
        if (instance == null)
        {
            instance = this;

            DontDestroyOnLoad(instance);
        }
    }

    private void Start()
    {
        Ok.onClick.AddListener(ChangeSkillLevel);
    }

    private void ChangeSkillLevel()
    {
        // int.Parse throws on empty or non-numeric text, so both fields must hold whole numbers.
        int index = int.Parse(inputFieldIndex.text);

        int level = int.Parse(inputFieldLevel.text);

        Debug.Log(index + "---" + level);

        SkillTable skillTable = (SkillTable)(TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Skill, index));

        System.Type t = skillTable.Type;

        SkillManager.Instance().ChangeLevel(t, level);
    }

    float clickCount;
    float lastTime;

    float cd = 0.4f;

    private void Update()
    {
        // A gap over 0.4 s since the last counted click restarts the count; clicks 1 to 5 raise it
        // to 5, and the sixth sees 5 > 4 and toggles the panel.
        if (Time.time - lastTime > cd)
        {
            clickCount = 0;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (clickCount > 4)
            {
                panel.SetActive(!panel.activeInHierarchy);

                clickCount = 0;
            }
            else
            {
                clickCount++;

                lastTime = Time.time;
            }
        }
    }
}
