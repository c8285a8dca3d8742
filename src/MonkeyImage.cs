/*
 * Shows a character portrait for the current event and shakes it when poked. Start subscribes
 * UpdateImagem to GameManager.OnUpdateEvento and draws any current event at once, and OnDestroy
 * unsubscribes. UpdateImagem picks a sprite from the event's stored name, from a random party
 * member, or from a random person, loads it from Resources/Sprites, and then resizes the image to
 * the parent's width. Poke, Update and Shake share poked and tempo: five pokes, each within
 * intervaloPoke of the one before, show StopPokingBalao.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonkeyImage : MonoBehaviour
{
    public Image image;
    public float tempo;
    public int poked;
    public GameObject StopPokingBalao;
    public RectTransform parentRect;
    public float LGST_HEIGHT_REF = 695.0f;
    public float intervaloPoke = 0.3f;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
        parentRect = transform.parent.gameObject.GetComponent<RectTransform>();

        GameManager.OnUpdateEvento += UpdateImagem;
        if (GameManager.instance.GetEvent() != null)
            UpdateImagem(GameManager.instance.GetEvent());
    }

    void OnDestroy()
    {
        GameManager.OnUpdateEvento -= UpdateImagem;
    }

    void UpdateImagem(Event evento)
    {
        // The area part of the sprite name comes from the first option when the event has options,
        // and from the event itself otherwise.
        Area.Name area;
        if (evento.options != null && evento.options.Count > 0)
            area = evento.options[0].areaName;
        else
            area = evento.areaName;

        if (evento.specificMonkey != null)
        {
            image.sprite = GetImagemMacacoEspecifico(evento.specificMonkey);
        }
        else
        {
            Character.Species species;
            if (evento.party.Count > 0)
            {
                species = evento.party[UnityEngine.Random.Range(0, evento.party.Count)].species;
                image.sprite = GetImagemMacaco(species, area);
            }
            else
            {
                species = ResourcesManager.instance.people[UnityEngine.Random.Range(0, ResourcesManager.instance.peopleCount)].species;
                // The rolled name is stored on the event, so later redraws of the same event show
                // the same portrait instead of rolling again.
                evento.specificMonkey = GetImageName(species, area);
                image.sprite = GetImagemMacacoEspecifico(evento.specificMonkey);
            }
        }

        // Height follows the sprite's pixel height against LGST_HEIGHT_REF. For example, a parent
        // 400 wide and a sprite 347.5 pixels tall give 400 × 0.5 = 200.
        Vector2 newSize = new Vector2(parentRect.sizeDelta.x, parentRect.sizeDelta.x * (image.sprite.rect.height / LGST_HEIGHT_REF));
        image.rectTransform.sizeDelta = newSize;
    }

    public static string GetImageName(Character.Species species, Area.Name area)
    {
        // The name is the species, a random 0 or 1 (the int overload of Range excludes 2), then
        // the area name.
        return species.ToString() + UnityEngine.Random.Range(0, 2) + area.ToString();
    }

    private Sprite GetImagemMacaco(Character.Species species, Area.Name area = Area.Name.None)
    {
        Texture2D tex = (Texture2D)Resources.Load("Sprites/" + GetImageName(species, area));
        // The pivot is taken from the sprite already on the image, so image.sprite must be set
        // before this runs.
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), image.sprite.pivot);
    }

    private Sprite GetImagemMacacoEspecifico(string filename)
    {
        Texture2D tex = (Texture2D)Resources.Load("Sprites/" + filename);
        if (tex == null)
        {
            // A missing texture falls back to a fixed resource, so Sprite.Create still receives a
            // texture.
            tex = (Texture2D)Resources.Load("Sprites/Chimpanzee0None");
            Debug.Log("SOMETHING NULL, Specie = " + filename);
        }
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), image.sprite.pivot);
    }

    public void Poke()
    {
        StartCoroutine(Shake());
        poked++;
        // Each poke restarts the timer, so Update clears the count only after intervaloPoke passes
        // with no poke.
        tempo = 0f;
        if (poked == 5)
        {
            StopPokingBalao.SetActive(true);
            poked = 0;
        }
    }

    void Update()
    {
        if (poked > 0)
        {
            tempo += Time.deltaTime;
            if (tempo >= intervaloPoke)
            {
                poked = 0;
                tempo = 0;
            }
        }
    }

    IEnumerator Shake()
    {
        float shakerange = 0.1f;
        float elapsed = 0.0f;
        Vector3 originalPos = transform.position;

        float shakeAmount = shakerange / 2f;
        while (elapsed < 0.1f)
        {
            elapsed += Time.deltaTime;

            // The offset flips sign every frame, moving the image ±0.05 units for about 0.1
            // seconds before the original position is restored.
            shakeAmount *= -1;
            transform.position = new Vector3(originalPos.x + shakeAmount, originalPos.y, originalPos.z);

            yield return null;
        }

        transform.position = originalPos;
    }
}
