/*
 * Reformats the serial key on each edit: upper case, dashes removed, then a dash after every four
 * characters, so "abcdefghijklmnop" becomes "ABCD-EFGH-IJKL-MNOP".
 */
using UnityEngine;

public class SerialKeyInputField : MonoBehaviour {

    public UIInput inputField;

    void Start() {
        inputField.onChange.Add(new EventDelegate(() => {
            string input = inputField.value;
            input = input.ToUpper();

            int index = inputField.cursorPosition;
            int findIndex = 0;
            int count = 0;
            while((findIndex = input.IndexOf('-')) > 0){
                input = input.Remove(findIndex, 1);
                count++;
                if(count > 100) {
                    Debug.LogError("infinite loop!");
                    break;
                }
            }

            // Dashes go in at 4, 9 and 14 because each insert shifts the later text by one;
            // "ABCDE" gives "ABCD-E".
            if(input.Length > 4)
                input = input.Insert(4, "-");
            if(input.Length > 9)
                input = input.Insert(9, "-");
            if(input.Length > 14)
                input = input.Insert(14, "-");

            inputField.value = input;
        }));
    }
}
