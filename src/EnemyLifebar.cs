/*
 * Shows an enemy's name, difficulty icon and life fill, sliding the bar sideways to follow the
 * enemy's cell. Initialize binds the bar to one enemy and subscribes UpdateStats to its life
 * changes; when MovingLifeBar is set, Update polls the cell every 0.1 s, tweens the bar to the
 * matching x offset and deactivates it once life reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnemyLifebar : MonoBehaviour
{
    public Image ImageLifebar;
    public TMP_Text TextName;
    public TMP_Text TextLife;
    public bool MovingLifeBar;
    public Image ImageEnemyDifficulty;
    public Sprite SpriteDifficultyHard;
    public Sprite SpriteDifficultyVeryHard;
    public Sprite SpriteDifficultyNoob;

    /// <summary>
    /// Local x the bar is at or tweening to: -32, 0 or 32 for cells 0, 1 and 2.
    /// </summary>
    private float m_wantedPosition;
    private EnemyView m_enemy;
	/// <summary>
	/// Countdown to the next cell check in Update, in seconds.
	/// </summary>
	private float m_checkPosition;

    public void Initialize(EnemyView enemy)
    {
        gameObject.SetActive(true);
        m_enemy = enemy;
        // Each Initialize call adds one more UpdateStats handler to the enemy's event.
        m_enemy.OnLifeChange += UpdateStats;
        UpdateStats();
        GetComponent<CanvasGroup>().alpha = 1f;

        if (TextName != null)
        {
            TranslationBase.SetTextAlreadyTranslated(TextName as TextMeshProUGUI, enemy.Informations.Name);
            TextName.color = WorldsDefinitions.Instance.WorldsAvailable[MainGameplay.Instance.GameHistory.CurrentWorld].ColorEnemyText;
        }

        // A cell outside 0 to 2 leaves m_wantedPosition at its previous value, which starts at 0.
        if (m_enemy.CurrentCell == 0)
        {
            m_wantedPosition = -32f;
        }
        else if (m_enemy.CurrentCell == 1)
        {
            m_wantedPosition = 0f;
        }
        else if (m_enemy.CurrentCell == 2)
        {
            m_wantedPosition = 32f;
        }

        this.transform.localPosition = new Vector3(m_wantedPosition, transform.localPosition.y, transform.localPosition.z);

        if (ImageEnemyDifficulty != null)
        {
            EnemyDifficulty difficulty = EnemyInformations.Instance.GetDifficulty(enemy.Informations.EnemyType);
            // Enemies with no difficulty get no icon; a difficulty other than Hard, VeryHard or
            // Noob keeps the icon shown with whatever sprite it already had.
            if (difficulty == EnemyDifficulty.None)
            {
                ImageEnemyDifficulty.enabled = false;
            }
            else
            {
                ImageEnemyDifficulty.enabled = true;

                if (difficulty == EnemyDifficulty.Hard)
                {
                    ImageEnemyDifficulty.sprite = SpriteDifficultyHard;
                }
                else if (difficulty == EnemyDifficulty.VeryHard)
                {
                    ImageEnemyDifficulty.sprite = SpriteDifficultyVeryHard;
                }
                else if (difficulty == EnemyDifficulty.Noob)
                {
                    ImageEnemyDifficulty.sprite = SpriteDifficultyNoob;
                }
            }
        }
    }

    internal void Hide()
    {
        // Hiding uses only alpha, so the object stays active; Initialize sets alpha back to 1.
        GetComponent<CanvasGroup>().alpha = 0f;
    }

    public void UpdateStats()
    {
        // The fill is the share of life left; for example, 30 of 120 gives 0.25.
        float value = m_enemy.Life / m_enemy.LifeMax;
        ImageLifebar.fillAmount = value;
        if (TextLife != null)
        {
            // Life is truncated to an int for display, so 0.6 shows as 0.
            TextLife.text = $"{(int)m_enemy.Life}";
        }
    }

    private void Update()
    {
        if (MovingLifeBar)
        {
            m_checkPosition -= Time.deltaTime;
            if(m_checkPosition < 0f)
            {
                m_checkPosition = 0.1f;

                float wantedPosition = 0f;

                if(m_enemy.CurrentCell == 0)
                {
                    wantedPosition = -32f;
                }
                else if (m_enemy.CurrentCell == 1)
                {
                    wantedPosition = 0f;
                }
                else if (m_enemy.CurrentCell == 2)
                {
                    wantedPosition = 32f;
                }

                // Cell offsets are 32 apart, so the 10 threshold starts a tween only when the cell
                // has changed, not on every check.
                if(Mathf.Abs(wantedPosition - m_wantedPosition) > 10f)
                {
                    m_wantedPosition = wantedPosition;
                    LeanTween.moveLocalX(this.gameObject, wantedPosition, 0.4f);
                }
            }

            // The bar hides itself at zero life only when MovingLifeBar is set.
            if (m_enemy.Life <= 0)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
