/*
 * Plain record holding an integer id and one string per named slot, such as idle, run, atk, combo1
 * to combo4 and lose.
 */
using UnityEngine;

public class AnimSetData
{
	public int		id;
	public string	idle;
	public string	run;
	public string	atk;
	public string	fin;
	public string	skill;
	public string	dmg;
	public string	win;
	public string	combo1;
	public string	combo2;
	public string	combo3;
	public string	combo4;
	public string	lose;
	public string	con;
}
