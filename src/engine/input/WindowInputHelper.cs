/*
 * Turns raw adapter input into per-button state: update polls an InputAdapter once and, for each
 * of fifteen slots, sets button while the input is held and buttonUnrepeat only on the update
 * where it goes from released to held. Queries do not read the arrays directly but go through
 * RotatedInput with the stored controller rotation. update should run once per frame before
 * queries, since a second update in the same frame clears every unrepeat flag for held inputs. set
 * copies another helper's arrays and the setters write single slots, so state can also come from a
 * source other than the adapter.
 */
namespace com.alrania.engine.input
{
  using com.alrania.engine.adapters;
  using com.alrania.engine.util;
  public class WindowInputHelper
  {
    /// <summary>
    /// Slot count; the constants UP through SCREEN_TOUCH cover indices 0 to 14 with no gaps.
    /// </summary>
    public const int NUM_BUTTONS = 15;
    /// <summary>
    /// Returned by getFirstPressedUnrepeatButton when no press started.
    /// </summary>
    public const int NONE = -1;
    public const int UP = 0;
    public const int DOWN = 1;
    public const int LEFT = 2;
    public const int RIGHT = 3;
    public const int FIRE_1 = 4;
    public const int FIRE_2 = 5;
    public const int START = 6;
    public const int BACK = 7;
    public const int FIRE_3 = 8;
    public const int FIRE_4 = 9;
    public const int FIRE_5 = 10;
    public const int FIRE_6 = 11;
    public const int FIRE_7 = 12;
    public const int FIRE_8 = 13;
    public const int SCREEN_TOUCH = 14;
    /// <summary>
    /// OK and CANCEL are aliases, so they read the same slots as FIRE_1 and FIRE_2.
    /// </summary>
    public const int OK = FIRE_1;
    public const int CANCEL = FIRE_2;
    public const int PLAYER_ONE = 0;
    /// <summary>
    /// Public and written by update, set and the setters; index it with the constants above.
    /// </summary>
    public bool[] button;
    public bool[] buttonUnrepeat;
    private InputAdapter input;
    private RotatedInput rotated;
    /// <summary>
    /// Zero until setControllerRotation is called; passed unchanged to RotatedInput on every query.
    /// </summary>
    private int rotation;
    public WindowInputHelper( InputAdapter inputAdapter )
    {
      this.input = inputAdapter;
      button = new bool[ NUM_BUTTONS ];
      buttonUnrepeat = new bool[ NUM_BUTTONS ];
      rotated = new RotatedInput();
    }
    public void setControllerRotation( int rotation )
    {
      this.rotation = rotation;
    }
    /// <summary>
    /// Scans slots from 0 upward, so when several presses begin on one update the lowest index
    /// wins, UP before FIRE_1 for example; returns NONE otherwise.
    /// </summary>
    public int getFirstPressedUnrepeatButton()
    {
      for ( int a = 0; a < NUM_BUTTONS; ++a )
      {
        if ( rotated.getRotatedUnrepeat( this, a, rotation ) )
          return a;
      }
      return NONE;
    }
    public bool isPressedUnrepeated( int buttonName )
    {
      return rotated.getRotatedUnrepeat( this, buttonName, rotation );
    }
    public bool isPressed( int buttonName )
    {
      return rotated.getRotatedPressed( this, buttonName, rotation );
    }
    /// <summary>
    /// Comes straight from the adapter, untouched by rotation or by update.
    /// </summary>
    public V2 getLastTouch()
    {
      return input.getLastTouch();
    }
    /// <summary>
    /// Clears every slot except START and BACK; a button still held afterwards reads as a new press
    /// on the next update, since button was reset to false.
    /// </summary>
    public void clearGamePlayButtons()
    {
      clearArray( button );
      clearArray( buttonUnrepeat );
    }
    private void clearArray( bool[] arr )
    {
      arr[ LEFT ] = false;
      arr[ RIGHT ] = false;
      arr[ UP ] = false;
      arr[ DOWN ] = false;
      arr[ FIRE_1 ] = false;
      arr[ FIRE_2 ] = false;
      arr[ FIRE_3 ] = false;
      arr[ FIRE_4 ] = false;
      arr[ FIRE_5 ] = false;
      arr[ FIRE_6 ] = false;
      arr[ FIRE_7 ] = false;
      arr[ FIRE_8 ] = false;
      arr[ SCREEN_TOUCH ] = false;
    }
    /// <summary>
    /// Polls the adapter given to the constructor; the overload below can take any other adapter
    /// while keeping this helper's state.
    /// </summary>
    public void update()
    {
      update( this.input );
    }
    public void update( InputAdapter input )
    { 
      // Same pattern for all fifteen inputs: held clears unrepeat, then sets it and button only if
      // button was false. Held for three updates gives unrepeat true, false, false with button
      // true throughout; release clears both.
      if ( input.getLeftButton() )
      {
        buttonUnrepeat[ LEFT ] = false;
        if ( !button[ LEFT ] )
        {
          buttonUnrepeat[ LEFT ] = true;
          button[ LEFT ] = true;  
        }
      }
      else
      {
        button[ LEFT ] = false;
        buttonUnrepeat[ LEFT ] = false;
      }

      if ( input.getRightButton() )
      {
        buttonUnrepeat[ RIGHT ] = false;
        if ( !button[ RIGHT ] )
        {
          buttonUnrepeat[ RIGHT ] = true;
          button[ RIGHT ] = true;
        }
      }
      else
      {
        button[ RIGHT ] = false;
        buttonUnrepeat[ RIGHT ] = false;
      }

      if ( input.getUpButton() )
      {
        buttonUnrepeat[ UP ] = false;
        if ( !button[ UP ] )
        {
          buttonUnrepeat[ UP ] = true;
          button[ UP ] = true;
        }
      }
      else
      {
        button[ UP ] = false;
        buttonUnrepeat[ UP ] = false;
      }

      if ( input.getDownButton() )
      {
        buttonUnrepeat[ DOWN ] = false;
        if ( !button[ DOWN ] )
        {
          buttonUnrepeat[ DOWN ] = true;
          button[ DOWN ] = true;
        }
      }
      else
      {
        button[ DOWN ] = false;
        buttonUnrepeat[ DOWN ] = false;
      }

      if ( input.getFireButton1() )
      {
        buttonUnrepeat[ FIRE_1 ] = false;
        if ( !button[ FIRE_1 ] )
        {
          buttonUnrepeat[ FIRE_1 ] = true;
          button[ FIRE_1 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_1 ] = false;
        button[ FIRE_1 ] = false;
      }

      if ( input.getFireButton2() )
      {
        buttonUnrepeat[ FIRE_2 ] = false;
        if ( !button[ FIRE_2 ] )
        {
          buttonUnrepeat[ FIRE_2 ] = true;
          button[ FIRE_2 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_2 ] = false;
        button[ FIRE_2 ] = false;
      }

      if ( input.getStartButton() )
      {
        buttonUnrepeat[ START ] = false;
        if ( !button[ START ] )
        {
          buttonUnrepeat[ START ] = true;
          button[ START ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ START ] = false;
        button[ START ] = false;
      }

      if ( input.getBackButton() )
      {
        buttonUnrepeat[ BACK ] = false;
        if ( !button[ BACK ] )
        {
          buttonUnrepeat[ BACK ] = true;
          button[ BACK ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ BACK ] = false;
        button[ BACK ] = false;
      }

      if ( input.getFireButton3() )
      {
        buttonUnrepeat[ FIRE_3 ] = false;
        if ( !button[ FIRE_3 ] )
        {
          buttonUnrepeat[ FIRE_3 ] = true;
          button[ FIRE_3 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_3 ] = false;
        button[ FIRE_3 ] = false;
      }

      if ( input.getFireButton4() )
      {
        buttonUnrepeat[ FIRE_4 ] = false;
        if ( !button[ FIRE_4 ] )
        {
          buttonUnrepeat[ FIRE_4 ] = true;
          button[ FIRE_4 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_4 ] = false;
        button[ FIRE_4 ] = false;
      }

      if ( input.getFireButton5() )
      {
        buttonUnrepeat[ FIRE_5 ] = false;
        if ( !button[ FIRE_5 ] )
        {
          buttonUnrepeat[ FIRE_5 ] = true;
          button[ FIRE_5 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_5 ] = false;
        button[ FIRE_5 ] = false;
      }

      if ( input.getFireButton6() )
      {
        buttonUnrepeat[ FIRE_6 ] = false;
        if ( !button[ FIRE_6 ] )
        {
          buttonUnrepeat[ FIRE_6 ] = true;
          button[ FIRE_6 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_6 ] = false;
        button[ FIRE_6 ] = false;
      }

      if ( input.getFireButton7() )
      {
        buttonUnrepeat[ FIRE_7 ] = false;
        if ( !button[ FIRE_7 ] )
        {
          buttonUnrepeat[ FIRE_7 ] = true;
          button[ FIRE_7 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_7 ] = false;
        button[ FIRE_7 ] = false;
      }

      if ( input.getFireButton8() )
      {
        buttonUnrepeat[ FIRE_8 ] = false;
        if ( !button[ FIRE_8 ] )
        {
          buttonUnrepeat[ FIRE_8 ] = true;
          button[ FIRE_8 ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ FIRE_8 ] = false;
        button[ FIRE_8 ] = false;
      }

      if ( input.getTouched() )
      {
        buttonUnrepeat[ SCREEN_TOUCH ] = false;
        if ( !button[ SCREEN_TOUCH ] )
        {
          buttonUnrepeat[ SCREEN_TOUCH ] = true;
          button[ SCREEN_TOUCH ] = true;
        }
      }
      else
      {
        buttonUnrepeat[ SCREEN_TOUCH ] = false;
        button[ SCREEN_TOUCH ] = false;
      }
    }

    /// <summary>
    /// Writes a slot with no edge detection; setting button true while the input is held makes the
    /// next update skip the unrepeat event for that press.
    /// </summary>
    public void setButtonPressed( int button, bool pressed )
    {
      this.button[ button ] = pressed;
    }

    /// <summary>
    /// Lasts only until the next update rewrites that slot from the adapter.
    /// </summary>
    public void setButtonUnrepeat( int button, bool pressed )
    {
      buttonUnrepeat[ button ] = pressed;
    }

    /// <summary>
    /// Copies both arrays for all fifteen slots, START and BACK included; rotation and adapter are
    /// left as they are.
    /// </summary>
    public void set( WindowInputHelper playbackInput )
    {
      for ( int a = 0; a < NUM_BUTTONS; ++a )
      {
        this.button[ a ] = playbackInput.button[ a ];
        this.buttonUnrepeat[ a ] = playbackInput.buttonUnrepeat[ a ];
      }
    }
  }
}
