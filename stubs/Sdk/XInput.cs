// Stand-in for XInputDotNetPure (the XInput game pad): GetState answers the state the host set; by default nothing is pressed.
namespace XInputDotNetPure
{
    // As in the real library, Pressed is 0. The structs below keep bools, so even a default struct reads Released.
    public enum ButtonState { Pressed = 0, Released = 1 }

    public enum PlayerIndex { One, Two, Three, Four }

    public struct GamePadButtons
    {
        bool start, back, leftStick, rightStick, leftShoulder, rightShoulder, a, b, x, y;

        public GamePadButtons(ButtonState a = ButtonState.Released, ButtonState b = ButtonState.Released,
            ButtonState x = ButtonState.Released, ButtonState y = ButtonState.Released,
            ButtonState leftShoulder = ButtonState.Released, ButtonState rightShoulder = ButtonState.Released,
            ButtonState start = ButtonState.Released, ButtonState back = ButtonState.Released,
            ButtonState leftStick = ButtonState.Released, ButtonState rightStick = ButtonState.Released)
        {
            this.a = a == ButtonState.Pressed;
            this.b = b == ButtonState.Pressed;
            this.x = x == ButtonState.Pressed;
            this.y = y == ButtonState.Pressed;
            this.leftShoulder = leftShoulder == ButtonState.Pressed;
            this.rightShoulder = rightShoulder == ButtonState.Pressed;
            this.start = start == ButtonState.Pressed;
            this.back = back == ButtonState.Pressed;
            this.leftStick = leftStick == ButtonState.Pressed;
            this.rightStick = rightStick == ButtonState.Pressed;
        }

        static ButtonState Of(bool pressed) { return pressed ? ButtonState.Pressed : ButtonState.Released; }

        public ButtonState A { get { return Of(a); } }
        public ButtonState B { get { return Of(b); } }
        public ButtonState X { get { return Of(x); } }
        public ButtonState Y { get { return Of(y); } }
        public ButtonState LeftShoulder { get { return Of(leftShoulder); } }
        public ButtonState RightShoulder { get { return Of(rightShoulder); } }
        public ButtonState Start { get { return Of(start); } }
        public ButtonState Back { get { return Of(back); } }
        public ButtonState LeftStick { get { return Of(leftStick); } }
        public ButtonState RightStick { get { return Of(rightStick); } }
    }

    public struct GamePadDPad
    {
        bool up, down, left, right;

        public GamePadDPad(ButtonState up = ButtonState.Released, ButtonState down = ButtonState.Released,
            ButtonState left = ButtonState.Released, ButtonState right = ButtonState.Released)
        {
            this.up = up == ButtonState.Pressed;
            this.down = down == ButtonState.Pressed;
            this.left = left == ButtonState.Pressed;
            this.right = right == ButtonState.Pressed;
        }

        public ButtonState Up { get { return up ? ButtonState.Pressed : ButtonState.Released; } }
        public ButtonState Down { get { return down ? ButtonState.Pressed : ButtonState.Released; } }
        public ButtonState Left { get { return left ? ButtonState.Pressed : ButtonState.Released; } }
        public ButtonState Right { get { return right ? ButtonState.Pressed : ButtonState.Released; } }
    }

    public struct GamePadTriggers
    {
        public GamePadTriggers(float left, float right)
        {
            Left = left;
            Right = right;
        }

        public float Left { get; private set; }
        public float Right { get; private set; }
    }

    public struct GamePadThumbSticks
    {
        public struct StickValue
        {
            public StickValue(float x, float y)
            {
                X = x;
                Y = y;
            }

            public float X { get; private set; }
            public float Y { get; private set; }
        }

        public GamePadThumbSticks(StickValue left, StickValue right)
        {
            Left = left;
            Right = right;
        }

        public StickValue Left { get; private set; }
        public StickValue Right { get; private set; }
    }

    public struct GamePadState
    {
        public GamePadState(GamePadButtons buttons = default, GamePadDPad dPad = default,
            GamePadTriggers triggers = default, GamePadThumbSticks thumbSticks = default)
        {
            Buttons = buttons;
            DPad = dPad;
            Triggers = triggers;
            ThumbSticks = thumbSticks;
        }

        public GamePadButtons Buttons { get; private set; }
        public GamePadDPad DPad { get; private set; }
        public GamePadTriggers Triggers { get; private set; }
        public GamePadThumbSticks ThumbSticks { get; private set; }
    }

    public class GamePad
    {
        static readonly GamePadState[] states = new GamePadState[4];

        /// <summary>Stand-in only: the state GetState answers for that player from now on (default: nothing pressed).</summary>
        public static void SetState(GamePadState state, PlayerIndex playerIndex = PlayerIndex.One)
        {
            states[(int)playerIndex] = state;
        }

        /// <summary>
        /// Gives back whatever state SetState last stored for that player, or the default state if
        /// none was stored, instead of reading a connected pad as XInputDotNetPure does; calling it
        /// repeatedly gives the same state until SetState is called again.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return states[(int)playerIndex];
        }
    }
}
