// Stand-in for the Fisheye image effect (Standard Assets): keeps its strengths; nothing is rendered here.
using UnityEngine;

public class Fisheye : MonoBehaviour
{
	public float strengthX = 0.05f;
	public float strengthY = 0.05f;
}
