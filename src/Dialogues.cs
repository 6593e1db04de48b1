/*
 * Holds the dialogue and prompt lines shown to the player as compile-time string constants, named
 * by level or scene. Because they are const, each value is copied into the code that reads it at
 * compile time, so changing a line means rebuilding that code. The strings carry no state or
 * behavior of their own.
 */
using UnityEngine;

public class Dialogues
{
   public const string level1String1 = "Thanks Honey!";
   /// <summary>
   /// The embedded \n breaks this line in two wherever a text component honors line breaks;
   /// level2String3 uses the same pattern.
   /// </summary>
   public const string level2String2 = "Mom hurry up!\nI also need my lunch box.";
   public const string level2String3 = "Thanks Mom!\nYou are the best.";
   public const string level6String1 = "";
   public const string level6String2 = "";
   public const string level8String4 = " ";
   public const string level2String1 = "Hello Sir, this is your cheque.";
   public const string donation_string1 = "Hello Sir, Here Are Your Money.";
   public const string donation_string2 = "Hello sir, I want to buy a gift.";
   public const string donation_string3 = "Hello Sir! I Brought this for kids";
   public const string level5String1 = "Will you come with me to clean the park?";
   public const string level7String1 = "Help me Sir! There was a robbery at my place last night.";
   /// <summary>
   /// Uses a typographic apostrophe rather than the straight one used elsewhere, so the font that
   /// displays it needs that glyph; the trailing space is also part of the value.
   /// </summary>
   public const string level7String2 = "I’m so sorry to hear about that, Sir. ";
   public const string level7String3 = "Tell me in detail what happened, and I'll make a report of it. ";
   public const string level8String1 = "Hey, Let's go for jogging!";
   public const string level8String2 = "Let's go for a cup of coffee!";
   public const string level8String3 =  "It's enough for today. I'm going back home.";
    /// <summary>
    /// Trailing spaces here and in several other lines are kept in the value, and they count toward
    /// its length and any width measured from it.
    /// </summary>
    public const string leve9String1 = "Helpp...!!! ";
    public const string leve9String2 = "Thank you so much :) ";
    public const string leve10String1 = "Hello there, am I talking to Mr. Brown?";
    public const string leve10String2 = "Yes, that's me. Can I know whom I'm talking to?";
    public const string leve10String3 = "Very well. I am talking from the Police Station.";
    public const string leve10String4 = "I wanted to talk to you regarding the robbery you reported. ";
    public const string leve10String5 = "Yes, please!";
    public const string leve10String6 = "We've caught the thief who robbed your house.";
    public const string leve10String7 = "Now we want you to visit us for official process and to collect your stuff.";
    public const string leve10String8 = "Sure, I'll visit the Police Station right away.";

    public const string leve10String9 = "Hello there, this is the thief that robbed your house.";
    public const string leve10String10 = "We have successfully collected your lost items from him.";
    public const string leve10String11 = "Now we require your signatures on this paper to complete our process.";
    public const string leve10String12 = "And then you can take your stuff with you.";
    public const string leve10String13 = "Thank you so much for your help officer!";
    public const string leve13String1 = "Thank you for your help!";
    public const string leve14String1 = "Hello, there!";
    /// <summary>
    /// The counts in this line and the next are plain text; nothing in this class ties them to any
    /// number used elsewhere.
    /// </summary>
    public const string leve14String2 = "Your today's task will be to complete 4 excercises.";
    public const string leve14String3 = "You have to work on each excercise for 20-25 minutes.";
    /// <summary>
    /// Emoticons such as &gt;:( are literal characters, displayed exactly as typed.
    /// </summary>
    public const string leve11String1 = "I'm very angry...!!!  >:( ";
    public const string leve11String2 = "please bring my toolbox from garage..";
    public const string leve11String3 = "No ! that's not what i want! >:( ";
    public const string leve11String4 = "Thanks :) ";
    public const string leve13String2 = "add appropriate Material inside Machine. ";
    public const string leve15String1 = "clean this grass patch";
    public const string leve15String2 = "clean this dirt patch";
    public const string leve16String1 = "Bring steak, but do take care of budget...";
    public const string leve16String2 = "I want Nutella... <3";
    public const string leve16String3 = "Please bring chocolates and candies... :P";
    public const string leve16String4 = "Have a good day Ma'am... :) ";
    public const string leve16String5 = "Good item purchased..  :D";
    public const string leve16String6 = "Bad choice!!  Item not required..  :(";
    public const string leve16String7 = "All items purchased...  Now go back to the Counter...";
    /// <summary>
    /// It sits after the leve-prefixed entries, but field order in this class has no effect, since
    /// each constant is referenced by name.
    /// </summary>
    public const string level21String1 = "Find the bug spray first.";

}
