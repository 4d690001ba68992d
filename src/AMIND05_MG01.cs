/*
 * Runs a two-laser power-balancing minigame in which both power values start at 20. Each increment
 * button adds the head of one queue of step labels to its own laser and subtracts the head of the
 * other queue from the other laser. After each press, OnClick moves both heads to the back, and
 * UpdateAddValues rerolls and re-tweens the labels. UpdateGuiValues resets both values to 20
 * whenever either leaves 0 to 120, and UpdateParticles lights indicator particles by threshold.
 * The start button fires through Spara, OnSpara and OnSparaEnd on timers; when both values are 90
 * or 100 it also schedules Distruggi, which reports success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AMIND05_MG01 : MonoBehaviour
{
	/// <summary>
	/// Distruggi hides these renderers and shows PartiRotte with their colliders and Particellari
	/// with their emission, so those entries need a renderer plus a collider or particle system.
	/// </summary>
	public List<GameObject> PartiIntegre;
	public List<GameObject> PartiRotte;
	public List<GameObject> Particellari;
	
	/// <summary>
	/// Step queues where index 0 holds the value the next press applies. OnClick rotates entries,
	/// so list order changes at runtime, while PowerList1Pos and PowerList2Pos stay fixed as slot
	/// targets. Each of the first six labels needs a Pos entry at the same index.
	/// </summary>
	public List<TextMesh> PowerList1;
	public List<TextMesh> PowerList2;
	public List<GameObject> PowerList1Pos;
	public List<GameObject> PowerList2Pos;
	
	public List<ParticleSystem> Laser01Particles;
    public List<ParticleSystem> Laser02Particles;


    public GameObject incrementLaser01;
    public GameObject incrementLaser02;
    public GameObject startButton;

    public TextMesh textLaser01;
    public TextMesh textLaser02;
    public TextMesh textLaser01add;
    public TextMesh textLaser02add;
    private int laser01value;
    private int laser02value;

    public GameObject laser01Bolt;
    public GameObject laser02Bolt;
    public GameObject laser01Charge;
    public GameObject laser02Charge;

    public GameObject laserHit;

    public LensFlare laser01Lens;
    public LensFlare laser02Lens;

    /// <summary>
    /// Step values captured from the head of each queue. OnClick applies them, so InitAddValues, the
    /// hover handler and UpdateAddValues keep them up to date.
    /// </summary>
    private int nextValue1;
    private int nextValue2;

    public Shader androidTextShader;

    void Start()
    {
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        laser01value = 20;
        laser02value = 20;

        androidTextShader = Shader.Find("GUI/Text Shader");
        textLaser01.renderer.material.shader = androidTextShader;
        textLaser02.renderer.material.shader = androidTextShader;
        textLaser01add.renderer.material.shader = androidTextShader;
        textLaser02add.renderer.material.shader = androidTextShader;

        foreach (TextMesh item in PowerList1)
        {
            item.renderer.material.shader = androidTextShader;
        }

        foreach (TextMesh item in PowerList2)
        {
            item.renderer.material.shader = androidTextShader;
        }

        // Values and particles are shown for the starting 20/20 before InitAddValues fills the
        // queues and sets nextValue1 and nextValue2 from their heads.
        UpdateGuiValues();
        UpdateParticles();
        InitAddValues();
    }
    

    /// <summary>
    /// Re-lays both queues after OnClick has moved each head to the back. The label at index 5 gets
    /// a fresh random step and starts from the spawn point, and each of the first six labels tweens
    /// to its slot with a 0.25 s stagger, so the old index 1 becomes the new head. Unlike
    /// InitAddValues, the rerolled values are not compared between queues.
    /// </summary>
    void UpdateAddValues()
    {
        int count = 0;
        float delayCounter = 0;
        foreach (TextMesh item in PowerList1)
        {
            if (count == 6)
                break;
            if (count == 5)
            {
                // Random.Range with int bounds excludes the upper bound, so this yields 10, 20, 30
                // or 40.
                item.text = (UnityEngine.Random.Range(1, 5) * 10).ToString();
                PowerList1[count].transform.position = new Vector3(-0.47f, -1.78f, -0.457f);
            }

            iTween.MoveTo(PowerList1[count].gameObject, iTween.Hash("position", PowerList1Pos[count].transform.position, "time", 1f, "delay", delayCounter));
            PowerList1[count].renderer.enabled = true;
            count++;
            delayCounter += 0.25f;
        }

        delayCounter = 0;
        count = 0;
        foreach (TextMesh item in PowerList2)
        {
            if (count == 6)
                break;
            if (count == 5)
            {
                item.text = (UnityEngine.Random.Range(1, 5) * 10).ToString();
                PowerList2[count].transform.position = new Vector3(0.48f, -1.78f, -0.457f);
            }
            iTween.MoveTo(PowerList2[count].gameObject, iTween.Hash("position", PowerList2Pos[count].transform.position, "time", 1f, "delay", delayCounter));
            PowerList2[count].renderer.enabled = true;
            count++;
            delayCounter += 0.25f;
        }

        nextValue1 = Convert.ToInt32(PowerList1[0].text);
        nextValue2 = Convert.ToInt32(PowerList2[0].text);
    }

    /// <summary>
    /// Fills the first six labels of each queue with fresh steps and places each at its queue's
    /// spawn point. It then tweens them to their slots, starting after 0.5 s with 0.25 s between
    /// labels. Queue 2 is drawn against queue 1 slot by slot so no slot pair matches; a queue 1
    /// head of "10" gives a queue 2 head of "30".
    /// </summary>
    void InitAddValues()
    {
        int count = 0;
        float delayCounter = 0.5f;
        foreach (TextMesh item in PowerList1)
        {
            if (count == 6)
                break;
            if (count == 0)
            {
                item.text = (UnityEngine.Random.Range(0,2) == 0 ? 30 : 10).ToString();
            }
            else
                item.text = (UnityEngine.Random.Range(1, 5) * 10).ToString();

            PowerList1[count].transform.position = new Vector3(-0.47f, -1.78f, -0.457f);

            iTween.MoveTo(PowerList1[count].gameObject, iTween.Hash("position", PowerList1Pos[count].transform.position, "time", 1f, "delay", delayCounter));
            PowerList1[count].renderer.enabled = true;
            count++;
            delayCounter += 0.25f;
        }

        delayCounter = 0.5f;
        count = 0;
        foreach (TextMesh item in PowerList2)
        {
            if (count == 6)
                break;
            if (count == 0)
            {
                item.text =  PowerList1[count].text == "10" ? "30" : "10";
            }
            else
            {
                // The redraw ends because four values are possible and only the one in the same
                // queue 1 slot is excluded.
                do
                {
                    item.text = (UnityEngine.Random.Range(1, 5) * 10).ToString();
                } while (item.text == PowerList1[count].text);

            }
            PowerList2[count].transform.position = new Vector3(0.48f, -1.78f, -0.457f);
            iTween.MoveTo(PowerList2[count].gameObject, iTween.Hash("position", PowerList2Pos[count].transform.position, "time", 1f, "delay", delayCounter));
            PowerList2[count].renderer.enabled = true;
            count++;
            delayCounter += 0.25f;
        }
        nextValue1 = Convert.ToInt32(PowerList1[0].text);
        nextValue2 = Convert.ToInt32(PowerList2[0].text);
    }

    /// <summary>
    /// If either value has left 0 to 120, both return to 20 with the power-off sound; otherwise the
    /// power-on sound plays. For example, laser 1 at 110 plus a step of 30 gives 140, so both
    /// become 20 before the text is written.
    /// </summary>
    void UpdateGuiValues()
    {
        if (laser01value > 120 || laser02value > 120 || laser01value < 0 || laser02value < 0)
        {
            laser01value = 20;
            laser02value = 20;
            Ariel.Play("powerOff_sfx", Ariel.SoundType.SFX, gameObject.name, false, true);
        }
        else
        {
            Ariel.Play("powerOn_sfx", Ariel.SoundType.SFX, gameObject.name, false, true);
        }

        textLaser01.text = laser01value + "%";
        textLaser02.text = laser02value + "%";

        
    }

    /// <summary>
    /// Lights each indicator whose threshold is at most the laser value; the threshold is the
    /// integer in its name from the thirteenth character, times 10, plus 10. At a value of 50,
    /// indicators 0 to 4 (thresholds 10 to 50) play and indicator 5 (threshold 60) stops. A name
    /// without such an integer makes int.Parse throw.
    /// </summary>
    void UpdateParticles()
    {
        foreach (ParticleSystem lightPart in Laser01Particles)
        {
            if(int.Parse(lightPart.name.Substring(12)) * 10 + 10 <= laser01value)
                lightPart.Play();
            else
                lightPart.Stop();
        }

        foreach (ParticleSystem lightPart in Laser02Particles)
        {
            if (int.Parse(lightPart.name.Substring(12)) * 10 + 10 <= laser02value)
                lightPart.Play();
            else
                lightPart.Stop();
        }
    }

    public void OnEnable()
    {
        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
    }

    public void OnDisable()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
    }

    void Update()
    {
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
    }

    /// <summary>
    /// Reached through Invoke by its string name 0.25 s after a press, so renaming it breaks the
    /// re-enable without a compile error.
    /// </summary>
    private void ReEnableButtons()
    {
        incrementLaser01.collider.enabled = true;
        incrementLaser02.collider.enabled = true;
    }

    #region Input handling

    public virtual void OnClick(InputEventArgs e)
    {
        if (e.hit_obj == null)
            return;
        if (e.hit_obj == incrementLaser01)
        {
            // Increase laser01 and decrease laser02 by the shown values
            laser01value += nextValue1;
            // For example, at 20/20 with heads 30 and 10, laser 1 becomes 50 and laser 2 becomes
            // 10. With heads 20 and 20 next, laser 2 would reach -10, and UpdateGuiValues sends
            // both back to 20.
            laser02value -= nextValue2;
            UpdateGuiValues();
            UpdateParticles();

            // Show next value
            TextMesh temp = PowerList1[0];
            // The pressed head is hidden and moved to the back; UpdateAddValues shows it again at
            // index 5 with a new value.
            PowerList1[0].renderer.enabled = false;
            PowerList1.RemoveAt(0);
            PowerList1.Add(temp);

            temp = PowerList2[0];
            PowerList2[0].renderer.enabled = false;
            PowerList2.RemoveAt(0);
            PowerList2.Add(temp);

            UpdateAddValues();

            // Prevent spam-click
            incrementLaser01.collider.enabled = false;
            incrementLaser02.collider.enabled = false;
            Invoke("ReEnableButtons", 0.25f);
        }
        else if (e.hit_obj == incrementLaser02)
        {
            // Increase laser02 and decrease laser01 by the shown values
            laser01value -= nextValue1;
            laser02value += nextValue2;
            UpdateGuiValues();
            UpdateParticles();

            // Show next value
            TextMesh temp = PowerList1[0];
            PowerList1[0].renderer.enabled = false;
            PowerList1.RemoveAt(0);
            PowerList1.Add(temp);

            temp = PowerList2[0];
            PowerList2[0].renderer.enabled = false;
            PowerList2.RemoveAt(0);
            PowerList2.Add(temp);

            UpdateAddValues();

            // Prevent spam-click
            incrementLaser01.collider.enabled = false;
            incrementLaser02.collider.enabled = false;
            Invoke("ReEnableButtons", 0.25f);
        }
        else if (e.hit_obj == startButton)
        {
            // A win needs each value to be exactly 90 or 100, so 90/100 wins while 80/100 only
            // fires. On a win the start collider is turned off, and Distruggi runs at 1.5 s, after
            // OnSparaEnd has reset the values at 1.25 s.
            if ((laser01value == 100 || laser01value == 90) && (laser02value == 100 || laser02value == 90))
            {
                startButton.collider.enabled = false;
                Spara();
                Invoke("Distruggi", 1.5f);
            }
            else
            {
                Spara();
            }
        }

        
    }

    /// <summary>
    /// Entering an increment button previews the signed steps in the add texts and captures the
    /// heads into nextValue1 and nextValue2. It also writes the signs onto the head labels and
    /// nudges them 0.15 units sideways. Leaving restores unsigned text from the captured values and
    /// tweens the heads back to slot 0. The laser 1 blocks run before the laser 2 blocks.
    /// </summary>
    private void OnOver(MouseOverArgs e)
    {
        if (e.new_over_obj == incrementLaser01)
        {
            Ariel.Play("click_sfx", Ariel.SoundType.SFX, gameObject.name, false, true);
            iTween.ScaleTo(incrementLaser01, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);

            textLaser01add.text = "+" + PowerList1[0].text;
            textLaser01add.renderer.enabled = true;
            textLaser02add.text = "-" + PowerList2[0].text;
            textLaser02add.renderer.enabled = true;

            // Convert.ToInt32 runs on the text before the sign is prepended. Coming straight from
            // the laser-2 button, whose hover-out runs below, the head still shows "-", so the
            // step is taken as its absolute value.
            nextValue1 = Math.Abs(Convert.ToInt32(PowerList1[0].text));
            // A leading plus sign left by the laser 2 preview parses as positive, so no Math.Abs
            // is needed here.
            nextValue2 = Convert.ToInt32(PowerList2[0].text);

            PowerList1[0].text = "+" + nextValue1.ToString() ;
            PowerList2[0].text = "-" + nextValue2.ToString();

            iTween.MoveTo(PowerList1[0].gameObject, new Vector3(PowerList1Pos[0].transform.position.x + 0.15f, PowerList1Pos[0].transform.position.y, PowerList1Pos[0].transform.position.z), 0.5f);
            iTween.MoveTo(PowerList2[0].gameObject, new Vector3(PowerList2Pos[0].transform.position.x - 0.15f, PowerList2Pos[0].transform.position.y, PowerList2Pos[0].transform.position.z), 0.5f);
            
        }
        else if (e.prev_over_obj == incrementLaser01)
        {
            iTween.ScaleTo(incrementLaser01, new Vector3(1f, 1f, 1f), 0.5f);

            textLaser01add.renderer.enabled = false;
            textLaser02add.renderer.enabled = false;

            PowerList1[0].text = nextValue1.ToString();
            PowerList2[0].text = nextValue2.ToString();
            iTween.MoveTo(PowerList1[0].gameObject, PowerList1Pos[0].transform.position, 0.5f);
            iTween.MoveTo(PowerList2[0].gameObject, PowerList2Pos[0].transform.position, 0.5f);
        }

        if (e.new_over_obj == incrementLaser02)
        {
            Ariel.Play("click_sfx", Ariel.SoundType.SFX, gameObject.name, false, true);
            iTween.ScaleTo(incrementLaser02, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);

            textLaser01add.text = "-" + PowerList1[0].text;
            textLaser01add.renderer.enabled = true;
            textLaser02add.text = "+" + PowerList2[0].text;
            textLaser02add.renderer.enabled = true;

            // When the pointer comes straight from the laser 1 button, its hover-out block above
            // has already restored plain digits, so these parses see unsigned text.
            nextValue1 = Convert.ToInt32(PowerList1[0].text);
            nextValue2 = Convert.ToInt32(PowerList2[0].text);

            PowerList1[0].text = "-" + nextValue1.ToString();
            PowerList2[0].text = "+" + nextValue2.ToString();

            iTween.MoveTo(PowerList1[0].gameObject, new Vector3(PowerList1Pos[0].transform.position.x + 0.15f, PowerList1Pos[0].transform.position.y, PowerList1Pos[0].transform.position.z), 0.5f);
            iTween.MoveTo(PowerList2[0].gameObject, new Vector3(PowerList2Pos[0].transform.position.x - 0.15f, PowerList2Pos[0].transform.position.y, PowerList2Pos[0].transform.position.z), 0.5f);
        }
        else if (e.prev_over_obj == incrementLaser02)
        {
            iTween.ScaleTo(incrementLaser02, new Vector3(1f, 1f, 1f), 0.5f);

            textLaser01add.renderer.enabled = false;
            textLaser02add.renderer.enabled = false;

            PowerList1[0].text = nextValue1.ToString();
            PowerList2[0].text = nextValue2.ToString();

            textLaser01add.renderer.enabled = false;
            textLaser02add.renderer.enabled = false;

            iTween.MoveTo(PowerList1[0].gameObject, PowerList1Pos[0].transform.position, 0.5f);
            iTween.MoveTo(PowerList2[0].gameObject, PowerList2Pos[0].transform.position, 0.5f);
        }

        if (e.new_over_obj == startButton)
        {
            Ariel.Play("triggerElettric06_sfx", Ariel.SoundType.SFX, gameObject.name, false, true);
            iTween.ScaleTo(startButton, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
        }
        else if (e.prev_over_obj == startButton)
        {
            iTween.ScaleTo(startButton, new Vector3(1f, 1f, 1f), 0.5f);
        }
    }

    private void OnDragEnd(DragArgs e)
    {
        
    }
    #endregion

    #region Cosine and VFX-related
    /// <summary>
    /// Firing sequence driven by Invoke. Right away the charge emitters release three particles per
    /// power point and the flares turn on. At 0.75 s OnSpara switches the flares off and emits the
    /// bolts, and at 1.25 s OnSparaEnd ends the shot. For example, a value of 90 emits 270 charge
    /// particles.
    /// </summary>
    public void Spara()
    {
        Ariel.Play("raygun_sfx", Ariel.SoundType.SFX, gameObject.name, false, true);
        laser01Charge.particleSystem.Emit(laser01value * 3);
        laser02Charge.particleSystem.Emit(laser02value * 3);
        laser01Lens.enabled = true;
        laser02Lens.enabled = true;
        
        Invoke("OnSpara", 0.75f);
        Invoke("OnSparaEnd", 1.25f);
    }
    
    public void OnSpara()
    {
        laser01Lens.enabled = false;
        laser02Lens.enabled = false;
        
        laser01Bolt.particleSystem.enableEmission = true;
        laser01Bolt.particleSystem.Play();
        laser01Bolt.particleSystem.Emit(laser01value * 3);
        laser02Bolt.particleSystem.enableEmission = true;
        laser02Bolt.particleSystem.Play();
        laser02Bolt.particleSystem.Emit(laser02value * 3);
    }

    public void OnSparaEnd()
    {
        // The hit burst scales with laser 1 only: a value of 90 gives 450 particles.
        laserHit.particleSystem.Emit(laser01value * 5);
        laser01Bolt.particleSystem.Stop();
        laser02Bolt.particleSystem.Stop();

        // Each shot, won or not, leaves both lasers at 20 for the next attempt; UpdateGuiValues
        // then plays the power-on sound, since 20 is in range.
        laser01value = 20;
        laser02value = 20;
        UpdateGuiValues();
        UpdateParticles();
    }
    
    /// <summary>
    /// Swaps the intact parts for the broken ones, starts the effect emitters, plays
    /// "elettricity_sfx" under "EFFECTS" and reports the win to LogicManager. It is reached only
    /// from the start button's winning branch, through Invoke by name.
    /// </summary>
    public void Distruggi()
    {
        foreach (GameObject part in PartiIntegre)
        {
            part.renderer.enabled = false;
        }

        foreach (GameObject part in PartiRotte)
        {
            part.renderer.enabled = true;
            part.collider.enabled = true;
        }
        foreach (GameObject part in Particellari)
        {
            part.renderer.enabled = true;
            part.particleSystem.enableEmission = true;
        }
        Ariel.Play("elettricity_sfx", Ariel.SoundType.SFX, "EFFECTS", true, false);
        
        LogicManager.MinigameSuccess();
    }
    #endregion
}
