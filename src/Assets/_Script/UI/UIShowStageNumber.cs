/*
 * Holds a label and a string builder, but its Update is empty, so the label is never changed by
 * this code.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShowStageNumber : MonoBehaviour
{
	public Text _mySubStageText;

	private StringBuilder _mySb;

	private void Awake()
	{
		_mySb = new StringBuilder();
	}

	private void Update()
	{
	}
}
