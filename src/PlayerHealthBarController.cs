using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBarController : MonoBehaviour
{
  private Image healthBar;

  // Start is called before the first frame update
  void Start()
    {
        healthBar = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Health is a fraction for fillAmount: 0 empties the bar and 1 fills it.
    /// </summary>
    public void setHealth(float health)
    {
        healthBar.fillAmount = health;
    }
}
