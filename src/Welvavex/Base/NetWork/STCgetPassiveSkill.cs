/*
 * Reads a server reply with two integers and two integer lists. When the code equals ErrorCode.OK,
 * Parse reads formula, card, total_plus and force_plus in that order, each only if its key exists.
 * List elements go through Convert.ToInt32 one by one. Because all four reads share one try block,
 * an exception stops the reading there and leaves later fields at their previous values.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetPassiveSkill : STCObject
    {
        private int formula;
        private List<int> card = new List<int>();
        private int total_plus;
        private List<int> force_plus = new List<int>();

        public STCgetPassiveSkill() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("formula"))
                    {
                        formula = Convert.ToInt32(jo["formula"]);
                    }
                    if (jo.ContainsKey("card"))
                    {
                        List<object> json_card = jo["card"] as List<object>;
                        // Elements are taken as object and converted, not cast. So a numeric
                        // string such as "7" becomes 7, and a fractional 1.5 rounds to 2.
                        foreach (object joObj in json_card)
                        {
                            card.Add(Convert.ToInt32(joObj));
                        }
                    }
                    if (jo.ContainsKey("total_plus"))
                    {
                        total_plus = Convert.ToInt32(jo["total_plus"]);
                    }
                    if (jo.ContainsKey("force_plus"))
                    {
                        List<object> json_force_plus = jo["force_plus"] as List<object>;
                        // force_plus is filled independently of card, and nothing checks that the
                        // two lists have equal lengths.
                        foreach (object joObj in json_force_plus)
                        {
                            force_plus.Add(Convert.ToInt32(joObj));
                        }
                    }
                }
            } catch (KeyNotFoundException e)
            {
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public int Formula
        {
            get { return formula; }
        }

        public List<int> Card
        {
            get { return card; }
        }

        public int Total_plus
        {
            get { return total_plus; }
        }

        public List<int> Force_plus
        {
            get { return force_plus; }
        }
    }
}
