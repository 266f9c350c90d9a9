/*
 * Holds a coin's integer Valor for other code to read.
 */
using UnityEngine;

public class ValueCoin : MonoBehaviour
{
    public int Valor;
}
