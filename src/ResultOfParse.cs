/*
 * Carries the outcome of parsing typed text: a status, a reason, the parsed value in a form suited
 * to each kind of input, and flags that record why the input failed. A parser fills in a result,
 * and the form then asks IsOk or IsBad. On failure, a Complain method shows a message through the
 * application's IInterlocution and moves focus back to ControlItCameFrom, selecting its text.
 * Whether an empty entry passes is decided per result by IsEmptyConsideredOk. The numeric
 * subclasses share one store that keeps either a decimal or a 64-bit integer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;

/*
 * This module contains classes returned from Xx.Parse methods to specify data parsed from strings.
 *
 * A class to encapsulate the different aspects of information found during parsing,
 * as opposed to only tryping to return value or none at all - which is limiting.
 */

namespace CsLib
{
    // Indicates the syntax of the entered value
    // to assist the user in getting it right.
    public class ResultOfParse  // CsLib
    {
        public ResultOfParse()
        {
            // A new result counts as bad until a parser sets another status.
            this.Status = ParseStatus.Invalid;
        }

        protected virtual string ToInnerString( bool includeDetails )
        {
            // Example: Invalid with reason "letters not allowed" gives "Invalid: letters not
            // allowed"; a good result gives just the status name.
            if ( this.IsBad )
            {
                return this.Status.ToString() + ": " + this.Reason;
            }
            else
            {
                return this.Status.ToString();
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Wraps the inner text in braces, e.g. "{Ok}" or "{Invalid: too long}"; subclasses
            // change only the inner part.
            sb.Append( "{" );
            sb.Append( this.ToInnerString( true ) );
            sb.Append( "}" );
            return  sb.ToString() ;
        }

        public bool IsBad
        {
            // Empty is bad unless IsEmptyConsideredOk is set, so the same blank entry can fail for
            // a required field and pass for an optional one.
            get { return _eStatus == ParseStatus.Invalid
                 || _eStatus == ParseStatus.Ambiquous
                 || (_eStatus == ParseStatus.Empty && ! _isEmptyConsideredOk);

            }
        }
        public bool IsEmpty
        {
            get { return _eStatus == ParseStatus.Empty; }
        }
        public bool IsEmptyConsideredOk
        {
            get { return _isEmptyConsideredOk; }
            set { _isEmptyConsideredOk = value; }
        }

        public bool IsOk
        {
            // IsOk is not written as the negation of IsBad: only Ok, or Empty when allowed, count
            // as good. A status outside those named in either property therefore makes both of
            // them false.
            get { return (_eStatus == ParseStatus.Empty && _isEmptyConsideredOk) || _eStatus == ParseStatus.Ok; }
        }
        public ParseStatus Status
        {
            get
            {
                return _eStatus;
            }
            set
            {
                _eStatus = value;
            }
        }

        public string Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                _reason = value;
            }
        }

        public void Complain( string sIdentifyingName, string sDetail )
        {
            // Does nothing at all, including refocusing, when the running Application does not
            // implement IApp.
            IApp app = Application.Current as IApp;
            if ( app != null )
            {
                string sTitle = app.ProductName + ":  Problem with what you entered for " + sIdentifyingName;
                // The stored Reason is appended to the caller's detail, and the title goes through
                // the overload that shows it without the titlebar prefix.
                app.TheInterlocution.NotifyUserOfMistake( sDetail + " " + this.Reason, sTitle );

                if ( this.ControlItCameFrom != null )
                {
                    // Returns the user to the field that held the bad text; selecting all of a
                    // TextBox lets the next keystroke replace it.
                    this.ControlItCameFrom.Focus();
                    TextBox textBox = this.ControlItCameFrom as TextBox;

                    if ( textBox != null )
                    {
                        textBox.SelectAll();
                    }
                }
            }
        }

        public void ComplainAboutEmptiness( string sIdentifyingName, string sDetail )
        {
            IApp app = Application.Current as IApp;
            if ( app != null )
            {
                string sTitle = app.ProductName + ":  You did not enter " + sIdentifyingName;
                // Shows only the caller's detail; Reason is not added here.
                app.TheInterlocution.NotifyUserOfMistake( sDetail, sTitle );

                if ( this.ControlItCameFrom != null )
                {
                    this.ControlItCameFrom.Focus();
                    TextBox textBox = this.ControlItCameFrom as TextBox;
                    
                    if ( textBox != null )
                    {
                        textBox.SelectAll();
                    }
                }
            }
        }

        public void ComplainAboutEmptiness( string sIdentifyingName )
        {
            IApp app = Application.Current as IApp;
            if ( app != null )
            {
                // Uses the one-argument overload, whose caption is the titlebar prefix plus the
                // next rotating phrase rather than the product name.
                app.TheInterlocution.NotifyUserOfMistake( "You need to enter a value for " + sIdentifyingName );

                if ( this.ControlItCameFrom != null )
                {
                    this.ControlItCameFrom.Focus();

                    TextBox textBox = this.ControlItCameFrom as TextBox;
                    if ( textBox != null )
                    {
                        textBox.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Set by the parser or the form so that the Complain methods know which control to
        /// refocus; null skips refocusing.
        /// </summary>
        public Control ControlItCameFrom
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field for Status.
        /// </summary>
        public ParseStatus _eStatus;
        private bool _isEmptyConsideredOk;
        // reason the parse is deemed bad
        protected string _reason;
    }

    /// <summary>
    /// Holds a parsed number as either a decimal or a 64-bit integer, never both, because every
    /// setter clears the other field. The getters convert whichever one is present, and the flags
    /// record sign, fraction, range and hexadecimal input for use in messages.
    /// </summary>
    public class ResultOfParseForNumber : ResultOfParse
    {
        public ResultOfParseForNumber()
        {

        }

        public decimal DecimalValue
        {
            get
            {
                // The decimal is preferred; an integer is widened without loss, and with neither
                // stored the value reads as 0.
                if ( _ndDecimalValue.HasValue )
                {
                    return _ndDecimalValue.Value;
                }
                if ( _ndInt64Value.HasValue )
                {
                    return _ndInt64Value.Value;
                }

                return 0;

            }
            set
            {
                _ndInt64Value = null;
                _ndDecimalValue = value;
            }
        }

        public double DoubleValue
        {
            get
            {
                // Converting the decimal to double can round; e.g. 0.1m becomes the nearest
                // double.
                if ( _ndDecimalValue.HasValue )
                {
                    return (double) _ndDecimalValue.Value;
                }
                if ( _ndInt64Value.HasValue )
                {
                    return _ndInt64Value.Value;
                }

                return 0;
            }
        }

        public bool IsTooLow
        {
            get { return _isTooLow; }
            set { _isTooLow = value; }
        }
        public bool IsTooHigh
        {
            get { return _isTooHigh; }
            set { _isTooHigh = value; }
        }
        public bool Is64BitIntegerValue
        {
            get
            {
                // True only for a stored integer above Int32.MaxValue, e.g. 3000000000; a decimal
                // value never counts.
                return (_ndInt64Value != null && _ndInt64Value.Value > Int32.MaxValue);
            }
        }
        public decimal? UpperLimit
        {
            get { return _ndUpperLimit; }
            set { _ndUpperLimit = value; }
        }

        public decimal? NullableDecimalValue
        {
            get
            {
                // With neither value stored this returns null, so callers can tell "no value"
                // apart from zero.
                if ( _ndDecimalValue != null )
                {
                    return _ndDecimalValue;
                }
                if ( _ndInt64Value != null )
                {
                    return _ndInt64Value.Value;
                }

                return _ndDecimalValue;
            }
            set
            {
                _ndDecimalValue = value;
                _ndInt64Value = null;
            }
        }
        public int? NullableIntegerValue
        {
            get
            {
                // Unlike the decimal getters, this one tries the integer store first.
                if ( _ndInt64Value != null )
                {
                    if ( _ndInt64Value.HasValue )
                    {
                        return (int) _ndInt64Value.Value;
                    }

                    return null;
                }
                if ( _ndDecimalValue != null )
                {
                    // Casting a decimal to int drops the fraction toward zero (7.9 gives 7, -7.9
                    // gives -7) and throws OverflowException outside the int range.
                    return (int) _ndDecimalValue.Value;
                }

                return null;
            }
            set
            {
                // Assigning null clears both stores, so NullableDecimalValue then also reads null.
                _ndInt64Value = value;
                _ndDecimalValue = null;
            }
        }

        public int IntegerValue
        {
            get
            {
                // Reads the integer store first, then the decimal truncated toward zero; the
                // result is 0 when neither is set.
                if ( _ndInt64Value != null )
                {
                    return (int) _ndInt64Value.Value;
                }
                if ( _ndDecimalValue != null )
                {
                    return (int) _ndDecimalValue.Value;
                }

                return 0;
            }

            set
            {
                _ndInt64Value = value;
                _ndDecimalValue = null;
            }
        }

        public long Integer64BitValue
        {
            get
            {
                if ( _ndInt64Value != null )
                {
                    return _ndInt64Value.Value;
                }
                if ( _ndDecimalValue != null )
                {
                    // Truncates toward zero and throws OverflowException if the decimal lies
                    // outside the long range.
                    return (long)( _ndDecimalValue.Value );
                }

                return 0;
            }

            set
            {
                _ndInt64Value = value;
                _ndDecimalValue = null;
            }
        }


        public bool IsOrdinal
        {
            get { return _isOrdinal; }
            set { _isOrdinal = value; }
        }

        public bool IsNegativeOk
        {
            get { return _isNegativeOk; }
            set { _isNegativeOk = value; }
        }
        public bool IsNegative
        {
            get { return _isNegative; }
            set { _isNegative = value; }
        }
        public bool IsFractionalPartOk
        {
            get { return _isFractionalPartOk; }
            set { _isFractionalPartOk = value; }
        }
        public bool HasFractionalPart
        {
            get { return _hasFractionalPart; }
            set { _hasFractionalPart = value; }
        }
        public bool IsHexadecimalInput
        {
            get { return _isHexadecimalInput; }
            set { _isHexadecimalInput = value; }
        }

        protected override string ToInnerString( bool bIncludeDetails )
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( base.ToInnerString( bIncludeDetails ) );
            // The value and flags are printed only for a good result; a bad one shows just status
            // and reason. Only a decimal value is shown, so an integer result prints no bracketed
            // number. Example: -2.5 with its flags set gives
            // "Ok[-2.5],IsNegative,HasFractionalPart".
            if ( !this.IsBad )
            {
                if ( _ndDecimalValue != null )
                {
                    sb.Append( "[" );
                    sb.Append( _ndDecimalValue.ToString() );
                    sb.Append( "]" );

                }


                if ( bIncludeDetails )
                {
                    if ( this.IsOrdinal )
                    {
                        sb.Append( ",IsOrdinal" );
                    }
                    if ( this.IsNegative )
                    {
                        sb.Append( ",IsNegative" );
                    }
                    if ( this.HasFractionalPart )
                    {
                        sb.Append( ",HasFractionalPart" );
                    }
                }
            }

            return sb.ToString();
        }

        public void Complain( string sIdentifyingName )
        {
            IApp app = Application.Current as IApp;
            if ( app != null )
            {
                string sTitle;
                string sDetail;
                // The first matching case wins: sign, then fraction, then emptiness, then a
                // general not-a-number message. So a negative fraction such as -1.5, with neither
                // allowed, is reported only as needing to be positive.
                if ( this.IsNegative && !this.IsNegativeOk )
                {
                    sTitle = StringLib.Capitalized( sIdentifyingName ) + " needs to be a positive number";
                    sDetail = sTitle + " - " + this.Reason + ".";
                }
                else if ( this.HasFractionalPart && !this.IsFractionalPartOk )
                {
                    sTitle = StringLib.Capitalized( sIdentifyingName ) + " needs to be a whole integer number";
                    sDetail = sTitle + " - " + this.Reason + ".";
                }
                else if ( this.IsEmpty )
                {
                    // Avoids repeating the word: "account number" gives "You need to enter a value
                    // for account number." while "price" gives "You need to enter a number for
                    // price."
                    if ( sIdentifyingName.Contains( "number" ) )
                    {
                        sDetail = "You need to enter a value for " + sIdentifyingName + ".";
                    }
                    else
                    {
                        sDetail = "You need to enter a number for " + sIdentifyingName + ".";
                    }
                }
                else
                {
                    sTitle = StringLib.Capitalized( sIdentifyingName ) + " needs to be a number";
                    sDetail = sTitle + " - " + this.Reason + ".";
                }

                // The built title is folded into the detail text, and the one-argument overload
                // supplies its own caption.
                app.TheInterlocution.NotifyUserOfMistake( sDetail );

                if ( this.ControlItCameFrom != null )
                {
                    this.ControlItCameFrom.Focus();
                    TextBox textBox = this.ControlItCameFrom as TextBox;

                    if ( textBox != null )
                    {
                        textBox.SelectAll();
                    }
                }
            }

        }

        protected decimal? _ndDecimalValue = null;
        protected long? _ndInt64Value = null;
        protected bool _isTooLow;
        protected bool _isTooHigh;
        protected decimal? _ndUpperLimit = null;
        protected bool _isOrdinal;
        protected bool _isNegativeOk;
        protected bool _isNegative;
        protected bool _isFractionalPartOk;
        protected bool _hasFractionalPart;
        protected bool _isHexadecimalInput;
    }

    /// <summary>
    /// Stores a tri-state boolean; the plain and integer views read an unset value as false or 0,
    /// and only NullableBooleanValue shows it as null.
    /// </summary>
    public class ResultOfParseForBoolean : ResultOfParse
    {
        public ResultOfParseForBoolean()
        {

        }

        public int IntegerValue
        {
            get
            {
                return ( ( _nBooleanValue != null && _nBooleanValue.Value ) ? 1 : 0);
            }
            set
            {
                // Any nonzero integer, negatives included, stores true.
                _nBooleanValue = ( value == 0 ? false : true );
            }
        }

        public bool BooleanValue
        {
            get
            {
                return ( _nBooleanValue != null && _nBooleanValue.Value);
            }
            set
            {
                _nBooleanValue = value;
            }
        }

        public bool? NullableBooleanValue
        {
            get
            {
                return _nBooleanValue;
            }
            set
            {
                _nBooleanValue = value;
            }
        }


        protected bool? _nBooleanValue = null;

    }

    public class ResultOfParseForFolder : ResultOfParse
    {
        /// <summary>
        /// A folder result starts with every check failed until a parser confirms each one.
        /// </summary>
        public ResultOfParseForFolder()
        {
            this.IsDiskValid = false;
            this.IsFormatValid = false;
            this.Exists = false;
        }

        public bool Exists { get; set; }
        public bool IsDiskValid { get; set; }
        public bool IsDiskDefault { get; set; }
        public bool IsFormatValid { get; set; }
        public string Folder { get; set; }
        public string DriveLetter { get; set; }
    }

    public class ResultOfParseForTextPattern : ResultOfParse
    {
        public ResultOfParseForTextPattern()
        {
            // -1 means no error location has been recorded.
            this.LocationOfError = -1;
        }

        // Gotta have...
        public bool IsTooShort { get; set; } 
        public bool IsTooLong { get; set; } 
        public bool IsInvalidCharacter { get; set; } 


        // Optional pattern feature...
        public bool IsIncorrectCase { get; set; } 

        // Used here ( and possibly overridden by derived classes )
        // to highlight the piece the pattern that didn't match, if it didn't.
        public int LocationOfError { get; set; }
    }

    /// <summary>
    /// A number result that also keeps the currency text typed with it.
    /// </summary>
    public class ResultOfParseForMoney : ResultOfParseForNumber
    {
        public ResultOfParseForMoney()
        {
        }

        protected string _sCurrency = null;

        public string CurrencyString
        {
            get { return _sCurrency; }
            set { _sCurrency = value; }
        }

        protected override string ToInnerString( bool bIncludeDetails )
        {
            StringBuilder sb = new StringBuilder();
            // Passes false so the number flags are left out, and only the decimal value and the
            // currency are added. Example: 9.99 with currency "EUR" gives "Ok[9.99],currency=EUR".
            sb.Append( base.ToInnerString( false ) );

            if ( !this.IsBad )
            {
                if ( bIncludeDetails )
                {
                    if ( String.IsNullOrEmpty( this.CurrencyString ) )
                    {
                        sb.Append( ",no currency specified" );
                    }
                    else
                    {
                        sb.Append( ",currency=" );
                        sb.Append( this.CurrencyString );
                    }
                }
            }

            return sb.ToString();
        }
    }
    public class ResultOfParseForTime : ResultOfParse
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so Hours, Minutes and Seconds read 0 until a value is set.
        /// </summary>
        protected DateTime _dateTime = DateTime.MinValue;

        public ResultOfParseForTime()
        {
        }

        public DateTime ValueAsDateTime
        {
            get
            {
                return _dateTime;
            }
            set
            {
                _dateTime = value;
            }
        }

        /// <summary>
        /// Only the time-of-day parts are exposed; these properties ignore the date part of the
        /// stored value.
        /// </summary>
        public int Hours { get { return _dateTime.Hour; } }
        public int Minutes { get { return _dateTime.Minute; } }
        public int Seconds { get { return _dateTime.Second; } }
    }

    /// <summary>
    /// Keeps the typed number and its Unit text alongside a length in seconds that the parser sets
    /// separately; nothing here converts between them.
    /// </summary>
    public class ResultOfParseForTimeInterval : ResultOfParseForNumber
    {
        public ResultOfParseForTimeInterval()
        {
        }

        protected string _sUnit = null;

        public string Unit
        {
            get { return _sUnit; }
            set { _sUnit = value; }

        }

        protected decimal? _ndValueInSeconds = null;

        public decimal? ValueInSeconds
        {
            get
            {
                return _ndValueInSeconds;
            }
            set
            {
                _ndValueInSeconds = value;
            }
        }
        public decimal? ValueInMilliseconds
        {
            get
            {
                if ( _ndValueInSeconds.HasValue )
                {
                    // Example: 1.5 seconds gives 1500; a null value stays null.
                    return _ndValueInSeconds.Value * 1000;
                }

                return null;
            }
        }

    }

    public class ResultOfParseForDate : ResultOfParse
    {
        public ResultOfParseForDate()
        {

        }

        /// <summary>
        /// Nullable so that a result can carry no date; it is set independently of Status and of
        /// the problem flags below.
        /// </summary>
        public DateTime? NullableDateValue
        {
            get;
            set;
        }


        public bool ProblemWithYear
        {
            get;
            set;
        }

        public bool ProblemWithMonth
        {
            get;
            set;
        }

        public bool ProblemWithDay
        {
            get;
            set;
        }

    
        public bool IsIncomplete
        {
            get;
            set;
        }
    }

    public class ResultOfParseForArea : ResultOfParseForNumber
    {
        public ResultOfParseForArea()
        {
            
        }

        public string Units
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only; the value is set through the public field _dValueInSquareMeters, and both
        /// conversions below derive from it.
        /// </summary>
        public double? ValueInSquareMeters
        {
            get { return _dValueInSquareMeters; }
        }

        public double? ValueInSquareFeet
        {
            get
            {
                if ( this.ValueInSquareMeters != null )
                {
                    // One square meter is 10.7639 square feet, so 100 square meters gives 1076.39.
                    return this.ValueInSquareMeters.Value * 10.7639;
                }

                return null;
            }
        }
        public double? ValueInAcres
        {
            get
            {
                if ( this.ValueInSquareMeters != null )
                {
                    // One acre is 4046.856 square meters, so 4046.856 square meters gives 1 acre;
                    // null stays null.
                    return this.ValueInSquareMeters.Value / 4046.856;
                }

                return null;
            }
        }

        public double? _dValueInSquareMeters;
    }

    /// <summary>
    /// Adds nothing to the base result; status and reason carry the outcome.
    /// </summary>
    public class ResultOfParseForEmailAddress : ResultOfParse
    {
        public ResultOfParseForEmailAddress()
        {
        }
    }

    public class ResultOfParseForLinearMeasure : ResultOfParseForNumber
    {
        public ResultOfParseForLinearMeasure()
        {

        }

        public string Units
        {
            get;
            set;
        }

        /// <summary>
        /// Length in meters as set by the parser. The feet view is derived from it, while the typed
        /// number stays in the inherited numeric store.
        /// </summary>
        protected double? _ndValueInMeters = null;

        /*
         * In Meters
         */
        public double? ValueInMeters
        {
            get
            { 
                return _ndValueInMeters; 
            }
            set 
            { 
                _ndValueInMeters = value;
            }
        }

        public double? ValueInFeet
        {
            get
            {
                if ( _ndValueInMeters.HasValue )
                {
                    // One meter is 3.28084 feet, so 2 meters gives 6.56168.
                    return _ndValueInMeters.Value * 3.28084;
                }

                return null;
            }
        }
    }

}
