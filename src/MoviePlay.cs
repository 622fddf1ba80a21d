/*
 * Plays one full-screen movie and then destroys its own object. Instance creates the host object
 * on demand. Callers set m_movieName and onPlayMovieDone before PlayMovie, because after a play
 * and its destruction the next access builds a fresh object with empty fields.
 */
using UnityEngine;

public class MoviePlay : MonoBehaviour {

    private static MoviePlay instance = null;
    public static MoviePlay Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject moviePlayGameObj = new GameObject("MoviePlay");
                instance = moviePlayGameObj.AddComponent<MoviePlay>();
            }
            return instance;
        }
    }

    public string m_movieName;

    public VoidDelegate onPlayMovieDone = null;

    public void PlayMovie()
    {
        // Only handheld players try to show the movie; elsewhere the done path runs at once, so
        // callers continue on every platform.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            Handheld.PlayFullScreenMovie(m_movieName, Color.black, FullScreenMovieControlMode.Hidden);
            MovePlayDone();
        }
        else
        {
            MovePlayDone();
        }
    }

	void Start () 
    {
	
	}

    private void MovePlayDone()
    {
        if (onPlayMovieDone != null)
        {
            onPlayMovieDone();
        }
        Destroy(this.gameObject);
    }
}
