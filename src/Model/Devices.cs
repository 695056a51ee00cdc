/*
 * Shares one static, fixed array of 25 Module slots; every slot starts null.
 */
using System.Linq.Expressions;

namespace ControlModule.Model
{
    class Devices
    {
        public static Module[] Device = new Module[25];
    }
   
}
