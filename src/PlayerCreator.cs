/*
 * Holds an assigned player object reference. There is no behaviour of its own.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.Schema;

public class PlayerCreator : MonoBehaviour {

	public GameObject player;
}
