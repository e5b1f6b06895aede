/*
 * On Awake, shows a MovieTexture on this object's RawImage, plays the movie's audio track through
 * the required AudioSource, and starts the video looping with its sound playing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class PlayVideo : MonoBehaviour
{
    public MovieTexture m_movie;
    public AudioSource m_audio;
    int vsyncprevious;
    // Use this for initialization
    void Awake()
    {
        GetComponent<RawImage>().texture = m_movie as MovieTexture;
        m_audio = GetComponent<AudioSource>();
        m_audio.clip = m_movie.audioClip;
        m_movie.loop = true;
        m_movie.Play();
        m_audio.Play();
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
