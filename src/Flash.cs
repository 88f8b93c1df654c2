using UnityEngine;
/// <summary>
/// Script gérant l'effet flash de dégâts sur le joueur
/// </summary>
public class Flash : MonoBehaviour {

	private float m_alpha; //Alpha de l'effet
	private bool m_fadingBack; //Vrai si l'effet disparait
	private float fadeSpeed = 3.0f; //Vitesse d'affichage de l'effet

	void Start () {
		this.startFlash();
		// Set after startFlash so the overlay starts fading instead of flashing at load.
		this.m_fadingBack = true; //Au démarage on fait disparaitre l'effet (pour éviter le flash au démarage)
	}

	public void startFlash() { //Fonction pour jouer un flash
		m_alpha = 0.0f;
		gameObject.GetComponent<CanvasRenderer>().SetAlpha(m_alpha);
		m_fadingBack = false;
	}

	void Update () {
		if(!m_fadingBack){ //On fait augmenter l'alpha
			// At fadeSpeed 3 the alpha reaches the 0.3 peak in 0.1 s and fades back in another 0.1
			// s.
			m_alpha += Time.deltaTime * fadeSpeed;
		} else {
			// Alpha keeps decreasing below zero while idle; startFlash resets it to 0.
			m_alpha -= Time.deltaTime * fadeSpeed; //On fait décroitre l'alpha
		}

		//Changement du sens de l'effet (opacité max atteinte)
		if(m_alpha >= 0.3f) {
			m_fadingBack = true;
		}

		//Changement de l'alpha de l'image
		gameObject.GetComponent<CanvasRenderer>().SetAlpha(m_alpha);
	}
}
