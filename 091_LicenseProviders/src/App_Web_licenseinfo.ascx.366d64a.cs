namespace LicenseProviders {
    
    
    internal partial class LicenseKeyProvider : System.ComponentModel.LicenseProvider {
        
        private partial class BigNumber {
            
            private sealed partial class BigNumberMath {
                
                public static LicenseKeyProvider.BigNumber[] DivideAndRemainder(LicenseKeyProvider.BigNumber dividend, LicenseKeyProvider.BigNumber divisor) {
                    if (er3XnCGbB(dividend, divisor) == Sign.Negative) {
                        LicenseKeyProvider.BigNumber[] smaller = new LicenseKeyProvider.BigNumber[2];
                        smaller[0] = ((LicenseKeyProvider.BigNumber)(0));
                        smaller[1] = new LicenseKeyProvider.BigNumber(dividend);
                        return smaller;
                    }
                    dividend.ehUTricQr();
                    divisor.ehUTricQr();
                    if ((divisor.eeoEtPTLw == 1)) {
                        return eeoEtPTLw(dividend, divisor.ek1PgMBA8[0]);
                    }
                    uint remainderLength = (dividend.eeoEtPTLw + 1);
                    int divisorLength = ((int)(divisor.eeoEtPTLw + 1));
                    uint mask = BitValue31;
                    uint lastDivisorWord = divisor.ek1PgMBA8[(divisor.eeoEtPTLw - 1)];
                    int shift = 0;
                    int resultPosition = ((int)(dividend.eeoEtPTLw - divisor.eeoEtPTLw));
                    for (; mask != 0 && (lastDivisorWord & mask) == 0; mask = (mask >> 1)) {
                        shift++;
                    }
                    LicenseKeyProvider.BigNumber quotient = new LicenseKeyProvider.BigNumber(Sign.Positive, (dividend.eeoEtPTLw - divisor.eeoEtPTLw + 1));
                    LicenseKeyProvider.BigNumber remainder = (dividend << shift);
                    uint[] remainderData = remainder.ek1PgMBA8;
                    divisor = (divisor << shift);
                    int steps = ((int)(remainderLength - divisor.eeoEtPTLw));
                    int position = ((int)(remainderLength) - 1);
                    uint firstDivisorWord = divisor.ek1PgMBA8[(divisor.eeoEtPTLw - 1)];
                    ulong secondDivisorWord = divisor.ek1PgMBA8[(divisor.eeoEtPTLw - 2)];
                    while (steps > 0) {
                        ulong dividendPart = (((ulong)(remainderData[position])) << 32) + remainderData[(position - 1)];
                        ulong quotientEstimate = (dividendPart / firstDivisorWord);
                        ulong remainderEstimate = (dividendPart % firstDivisorWord);
                        while ((quotientEstimate == 4294967296) || ((quotientEstimate * secondDivisorWord) > ((remainderEstimate << 32) + remainderData[(position - 2)]))) {
                            quotientEstimate = (quotientEstimate - 1);
                            remainderEstimate = (remainderEstimate + firstDivisorWord);
                            if ((remainderEstimate >= 4294967296)) {
                                break;
                            }
                        }
                        uint index = 0;
                        int target = (position - divisorLength + 1);
                        ulong carry = 0;
                        uint digit = ((uint)(quotientEstimate));
                        do {
                            carry = (carry + (((ulong)(divisor.ek1PgMBA8[index])) * ((ulong)(digit))));
                            uint previous = remainderData[target];
                            remainderData[target] = (remainderData[target] - ((uint)(carry)));
                            carry = (carry >> 32);
                            if ((remainderData[target] > previous)) {
                                carry = (carry + 1);
                            }
                            index++;
                            target++;
                        } while ((index < divisorLength));
                        target = (position - divisorLength + 1);
                        index = 0;
                        if ((carry != 0)) {
                            digit = (digit - 1);
                            ulong sum = 0;
                            do {
                                sum = ((ulong)(remainderData[target])) + ((ulong)(divisor.ek1PgMBA8[index])) + sum;
                                remainderData[target] = ((uint)(sum));
                                sum = (sum >> 32);
                                index++;
                                target++;
                            } while ((index < divisorLength));
                        }
                        quotient.ek1PgMBA8[resultPosition--] = digit;
                        position = (position - 1);
                        steps = (steps - 1);
                    }
                    quotient.ehUTricQr();
                    remainder.ehUTricQr();
                    LicenseKeyProvider.BigNumber[] result = new LicenseKeyProvider.BigNumber[2];
                    result[0] = quotient;
                    result[1] = remainder;
                    if ((shift != 0)) {
                        result[1] = (result[1] >> shift);
                    }
                    return result;
                }
                
                public static LicenseKeyProvider.BigNumber ShiftLeft(LicenseKeyProvider.BigNumber value, int shift) {
                    if ((shift == 0)) {
                        return new LicenseKeyProvider.BigNumber(value, (value.eeoEtPTLw + 1));
                    }
                    int wordShift = (shift >> 5);
                    shift = (shift & 31);
                    LicenseKeyProvider.BigNumber result = new LicenseKeyProvider.BigNumber(Sign.Positive, ((value.eeoEtPTLw + 1) 
                                    + ((uint)(wordShift))));
                    uint index = 0;
                    uint length = value.eeoEtPTLw;
                    if ((shift != 0)) {
                        uint carry = 0;
                        for (; index < length; index = (index + 1)) {
                            uint word = value.ek1PgMBA8[index];
                            result.ek1PgMBA8[(index + wordShift)] = ((word << shift) 
                                        | carry);
                            carry = (word >> (32 - shift));
                        }
                        result.ek1PgMBA8[(index + wordShift)] = carry;
                    }
                    else {
                        for (; index < length; index = (index + 1)) {
                            result.ek1PgMBA8[(index + wordShift)] = value.ek1PgMBA8[index];
                        }
                    }
                    result.ehUTricQr();
                    return result;
                }
                
                public static LicenseKeyProvider.BigNumber ShiftRight(LicenseKeyProvider.BigNumber value, int shift) {
                    if ((shift == 0)) {
                        return new LicenseKeyProvider.BigNumber(value);
                    }
                    int wordShift = (shift >> 5);
                    int bitShift = (shift & 31);
                    LicenseKeyProvider.BigNumber result = new LicenseKeyProvider.BigNumber(Sign.Positive, ((value.eeoEtPTLw - ((uint)(wordShift))) 
                                    + 1));
                    uint index = ((uint)((result.ek1PgMBA8.Length - 1)));
                    if ((bitShift != 0)) {
                        uint carry = 0;
                        while ((index-- > 0)) {
                            uint word = value.ek1PgMBA8[(index + wordShift)];
                            result.ek1PgMBA8[index] = ((word >> bitShift) 
                                        | carry);
                            carry = (word << (32 - bitShift));
                        }
                    }
                    else {
                        while ((index-- > 0)) {
                            result.ek1PgMBA8[index] = value.ek1PgMBA8[(index + wordShift)];
                        }
                    }
                    result.ehUTricQr();
                    return result;
                }
                
                public static LicenseKeyProvider.BigNumber MultiplyByScalar(LicenseKeyProvider.BigNumber value, uint factor) {
                    LicenseKeyProvider.BigNumber result = new LicenseKeyProvider.BigNumber(Sign.Positive, (value.eeoEtPTLw + 1));
                    uint index = 0;
                    ulong carry = 0;
                    do {
                        carry = (carry + ((ulong)(value.ek1PgMBA8[index])) * ((ulong)(factor)));
                        result.ek1PgMBA8[index] = ((uint)(carry));
                        carry = (carry >> 32);
                    } while (((index = (index + 1)) < value.eeoEtPTLw));
                    result.ek1PgMBA8[index] = ((uint)(carry));
                    result.ehUTricQr();
                    return result;
                }
                
                public static unsafe void MultiplyAccumulate(uint[] x, uint xOffset, uint xLength, uint[] y, uint yOffset, uint yLength, uint[] destination, uint destinationOffset) {
                    fixed (uint* xStart = x, yStart = y, destinationStart = destination) {
                        uint* xPointer = (xStart + xOffset);
                        uint* xEnd = (xPointer + xLength);
                        uint* yPointer = (yStart + yOffset);
                        uint* yEnd = (yPointer + yLength);
                        uint* destinationPointer = (destinationStart + destinationOffset);
                        for (; xPointer < xEnd; xPointer++, destinationPointer++) {
                            if ((*xPointer) != 0) {
                                ulong carry = 0;
                                uint* target = destinationPointer;
                                for (uint* source = yPointer; source < yEnd; source++, target++) {
                                    carry = (carry + (((ulong)(*xPointer)) * ((ulong)(*source))) + (*target));
                                    *target = ((uint)(carry));
                                    carry = (carry >> 32);
                                }
                                if ((carry != 0)) {
                                    *target = ((uint)(carry));
                                }
                            }
                        }
                    }
                }
                
                public static unsafe void MultiplyAccumulateRange(uint[] x, int xOffset, int xLength, uint[] y, int yOffset, int yLength, uint[] destination, int destinationOffset, int destinationLength) {
                    fixed (uint* xStart = x, yStart = y, destinationStart = destination) {
                        uint* xPointer = (xStart + xOffset);
                        uint* xEnd = (xPointer + xLength);
                        uint* yPointer = (yStart + yOffset);
                        uint* yEnd = (yPointer + yLength);
                        uint* destinationPointer = (destinationStart + destinationOffset);
                        uint* destinationEnd = (destinationPointer + destinationLength);
                        for (; xPointer < xEnd; xPointer++, destinationPointer++) {
                            if ((*xPointer) != 0) {
                                ulong carry = 0;
                                uint* target = destinationPointer;
                                for (uint* source = yPointer; (source < yEnd) 
                                            && (target < destinationEnd); source++, target++) {
                                    carry = (carry + (((ulong)(*xPointer)) * ((ulong)(*source))) + (*target));
                                    *target = ((uint)(carry));
                                    carry = (carry >> 32);
                                }
                                if (((carry != 0) 
                                            && (target < destinationEnd))) {
                                    *target = ((uint)(carry));
                                }
                            }
                        }
                    }
                }
                
                public static unsafe void SquareInPlace(LicenseKeyProvider.BigNumber value, ref uint[] workspace) {
                    uint[] buffer = workspace;
                    workspace = value.ek1PgMBA8;
                    uint[] source = value.ek1PgMBA8;
                    uint length = value.eeoEtPTLw;
                    value.ek1PgMBA8 = buffer;
                    fixed (uint* sourceStart = source, bufferStart = buffer) {
                        uint* bufferEnd = (bufferStart + buffer.Length);
                        for (uint* clear = bufferStart; clear < bufferEnd; clear++) {
                            *clear = 0;
                        }
                        uint* sourcePointer = sourceStart;
                        uint* bufferPointer = bufferStart;
                        for (uint index = 0; index < length; index++, sourcePointer++) {
                            if ((*sourcePointer) != 0) {
                                ulong carry = 0;
                                uint multiplier = *sourcePointer;
                                uint* factor = (sourcePointer + 1);
                                uint* target = (bufferPointer + (2 * index) + 1);
                                for (uint inner = (index + 1); inner < length; inner++, target++, factor++) {
                                    carry = (carry + (((ulong)(multiplier)) * ((ulong)(*factor))) + (*target));
                                    *target = ((uint)(carry));
                                    carry = (carry >> 32);
                                }
                                if ((carry != 0)) {
                                    *target = ((uint)(carry));
                                }
                            }
                        }
                        bufferPointer = bufferStart;
                        uint word;
                        uint carryBit = 0;
                        for (; bufferPointer < bufferEnd; bufferPointer++) {
                            word = *bufferPointer;
                            *bufferPointer = ((word << 1) 
                                        | carryBit);
                            carryBit = (word >> 31);
                        }
                        if ((carryBit != 0)) {
                            *bufferPointer = carryBit;
                        }
                        sourcePointer = sourceStart;
                        bufferPointer = bufferStart;
                        uint* sourceEnd = (sourceStart + length);
                        while (sourcePointer < sourceEnd) {
                            ulong square = (((ulong)(*sourcePointer)) * ((ulong)(*sourcePointer))) + (*bufferPointer);
                            *bufferPointer = ((uint)(square));
                            square = (square >> 32);
                            bufferPointer++;
                            *bufferPointer = ((*bufferPointer) + ((uint)(square)));
                            if (((*bufferPointer) < ((uint)(square)))) {
                                uint* next = (bufferPointer + 1);
                                *next = ((*next) + 1);
                                while (((*next++) == 0)) {
                                    *next = ((*next) + 1);
                                }
                            }
                            sourcePointer++;
                            bufferPointer++;
                        }
                        value.eeoEtPTLw = (value.eeoEtPTLw << 1);
                        while (((bufferStart[(value.eeoEtPTLw - 1)] == 0) 
                                    && (value.eeoEtPTLw > 1))) {
                            value.eeoEtPTLw = (value.eeoEtPTLw - 1);
                        }
                    }
                }
                
                public static LicenseKeyProvider.BigNumber GreatestCommonDivisor(LicenseKeyProvider.BigNumber left, LicenseKeyProvider.BigNumber right) {
                    LicenseKeyProvider.BigNumber current = left;
                    LicenseKeyProvider.BigNumber other = right;
                    LicenseKeyProvider.BigNumber previous = other;
                    for (; current.eeoEtPTLw > 1; current = (other % current), other = previous) {
                        previous = current;
                    }
                    if ((current == 0u)) {
                        return previous;
                    }
                    uint low = current.ek1PgMBA8[0];
                    uint high = (other % low);
                    int shift = 0;
                    while ((((high | low) & 1) == 0)) {
                        high = (high >> 1);
                        low = (low >> 1);
                        shift = (shift + 1);
                    }
                    while ((high != 0)) {
                        while (((high & 1) == 0)) {
                            high = (high >> 1);
                        }
                        while (((low & 1) == 0)) {
                            low = (low >> 1);
                        }
                        if ((high >= low)) {
                            high = ((high - low) >> 1);
                        }
                        else {
                            low = ((low - high) >> 1);
                        }
                    }
                    return ((LicenseKeyProvider.BigNumber)((low << shift)));
                }
                
                public static uint ModularInverseWord(LicenseKeyProvider.BigNumber value, uint modulus) {
                    uint first = modulus;
                    uint second = (value % modulus);
                    uint firstCoefficient = 0;
                    uint secondCoefficient = 1;
                    while ((second != 0)) {
                        if ((second == 1)) {
                            return secondCoefficient;
                        }
                        firstCoefficient = (firstCoefficient + ((first / second) * secondCoefficient));
                        first = (first % second);
                        if ((first == 0)) {
                            break;
                        }
                        if ((first == 1)) {
                            return (modulus - firstCoefficient);
                        }
                        secondCoefficient = (secondCoefficient + ((second / first) * firstCoefficient));
                        second = (second % first);
                    }
                    return 0;
                }
                
                public static LicenseKeyProvider.BigNumber ModularInverse(LicenseKeyProvider.BigNumber value, LicenseKeyProvider.BigNumber modulus) {
                    if ((modulus.eeoEtPTLw == 1)) {
                        return ((LicenseKeyProvider.BigNumber)(ModularInverseWord(value, modulus.ek1PgMBA8[0])));
                    }
                    LicenseKeyProvider.BigNumber[] coefficients = new LicenseKeyProvider.BigNumber[2];
                    coefficients[0] = ((LicenseKeyProvider.BigNumber)(0));
                    coefficients[1] = ((LicenseKeyProvider.BigNumber)(1));
                    LicenseKeyProvider.BigNumber[] quotients = new LicenseKeyProvider.BigNumber[2];
                    LicenseKeyProvider.BigNumber[] remainders = new LicenseKeyProvider.BigNumber[2];
                    remainders[0] = ((LicenseKeyProvider.BigNumber)(0));
                    remainders[1] = ((LicenseKeyProvider.BigNumber)(0));
                    int step = 0;
                    LicenseKeyProvider.BigNumber dividend = modulus;
                    LicenseKeyProvider.BigNumber divisor = value;
                    LicenseKeyProvider.BigNumber.ModularReducer reducer = new LicenseKeyProvider.BigNumber.ModularReducer(modulus);
                    while ((divisor != 0u)) {
                        if ((step > 1)) {
                            LicenseKeyProvider.BigNumber next = reducer.e4lBm6jgY(coefficients[0], (coefficients[1] * quotients[0]));
                            coefficients[0] = coefficients[1];
                            coefficients[1] = next;
                        }
                        LicenseKeyProvider.BigNumber[] division = DivideAndRemainder(dividend, divisor);
                        quotients[0] = quotients[1];
                        quotients[1] = division[0];
                        remainders[0] = remainders[1];
                        remainders[1] = division[1];
                        dividend = divisor;
                        divisor = division[1];
                        step = (step + 1);
                    }
                    if ((remainders[0] != 1u)) {
                        throw new System.ArithmeticException(FlowCheck.StringDecoder.eKC6YYNwo(10764));
                    }
                    return reducer.e4lBm6jgY(coefficients[0], (coefficients[1] * quotients[0]));
                }
            }
        }
        
        internal struct ShortNameBuffer {
            
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=16)]
            public string Value;
        }
        
        internal struct FileEntryInfo {
            
            public System.IntPtr Handle;
            
            public int Options;
            
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=260)]
            public string FileName;
            
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=132)]
            public string AlternateName;
            
            public uint FileAttributes;
            
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
            public byte[] AddressBytes;
            
            public int TimeStampLow;
            
            public uint SizeLow;
            
            public uint SizeHigh;
            
            public System.IntPtr Extra;
            
            public LicenseKeyProvider.ProviderRecord CreatedAt;
            
            public LicenseKeyProvider.ProviderRecord AccessedAt;
            
            public LicenseKeyProvider.ProviderRecord ModifiedAt;
            
            public bool IsValid;
            
            public LicenseKeyProvider.ProviderRecord Owner;
            
            public LicenseKeyProvider.ProviderRecord Group;
            
            public int Depth;
            
            public int Index;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
        internal delegate void CompletionHandler(object sender, LicenseKeyProvider.e3sP3KmkqDxjMOjDiD args);
        
        internal struct ProviderRecord {
            
            public System.IntPtr Handle;
            
            public LicenseKeyProvider.ShortNameBuffer Label;
            
            public LicenseKeyProvider.ShortNameBuffer Tag;
            
            public int Level;
        }
    }
}

namespace AnnotationAttributes {
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.AttributeUsage((System.AttributeTargets.Assembly | System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate), AllowMultiple=true, Inherited=false)]
    [ApplyScopeAttribute(Exclude=true, ApplyToMembers=true, StripAfterObfuscation=true)]
    internal sealed class ApplyScopeAttribute : System.Attribute {
        
        private bool applyToMembers;
        
        private bool exclude;
        
        private bool strip;
        
        public bool ApplyToMembers {
            get {
                return this.applyToMembers;
            }
            set {
                this.applyToMembers = value;
            }
        }
        
        public bool Exclude {
            get {
                return this.exclude;
            }
            set {
                this.exclude = value;
            }
        }
        
        public bool StripAfterObfuscation {
            get {
                return this.strip;
            }
            set {
                this.strip = value;
            }
        }
        
        public ApplyScopeAttribute() {
            this.applyToMembers = true;
            this.exclude = true;
            this.strip = true;
        }
    }
}

namespace ScopeMarkers {
    
    
    [System.AttributeUsage(((System.AttributeTargets.Class | System.AttributeTargets.Struct)), AllowMultiple=false, Inherited=false)]
    [AnnotationAttributes.ApplyScopeAttribute(Exclude=true, ApplyToMembers=true, StripAfterObfuscation=true)]
    internal sealed class ClassScopeAttribute : System.Attribute {
    }
}

namespace LicenseValidation {
    
    
    [AnnotationAttributes.ApplyScopeAttribute(Exclude=true, ApplyToMembers=true, StripAfterObfuscation=true)]
    internal class LicenseValidator {
        
        public static string ValidateLicense(bool option1, bool option2, bool option3, bool option4, bool option5, bool option6) {
            return LicenseProviders.LicenseKeyProvider.ebdbSL6CH(option1, option3, option4, option2, option5, option6);
        }
    }
}
