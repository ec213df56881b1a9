#!/usr/bin/env python3
# STAND-IN for the public chain explorer APIs that WalletAnalysisService calls: Blockstream
# Esplora (BTC), Blockscout v2 (ETH), TronGrid v1 (TRON), the Binance ticker price and the paid
# Tokenview "vipapi". The tests and tries use it instead of the real services. It serves made-up
# transfers from chain_ledger.json (next to this script) and computes every answer from them:
# balances, totals, counts, page cuts and cursors. It listens only on 127.0.0.1.
# It answers exactly the requests that WalletAnalysisService (src/) makes, in the services' JSON shapes.
#
# Usage: python3 stubs/chain_standin.py [port]      (default port 18645)
import base64
import json
import sys
import time
from datetime import datetime, timezone
from decimal import Decimal
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from pathlib import Path
from urllib.parse import parse_qs, unquote, urlsplit

LEDGER = json.loads((Path(__file__).resolve().parent / "chain_ledger.json").read_text(encoding="utf-8"))
B58 = "123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz"
BECH32 = "qpzry9x8gf2tvdw0s3jn54khce6mua7l"
USDT_ETH = "0xdac17f958d2ee523a2206206994597c13d831ec7"
USDT_TRON = "TR7NHqjeKQxGTCi8q8ZY4pL8otSzgjLj6t"
SCOUT_PAGE, BLOCKSTREAM_PAGE = 50, 25


# ---- address forms (ledger keys: BTC as given, bech32 lower case; ETH lower case; TRON as given)

def is_btc(a):
    low = a.lower()
    if a[:1] in ("1", "3") and 26 <= len(a) <= 35 and all(c in B58 for c in a):
        return True
    return (low.startswith("bc1") and a in (low, a.upper()) and 14 <= len(a) <= 74
            and all(c in BECH32 for c in low[3:]))


def is_eth(a):
    return len(a) == 42 and a[:2].lower() == "0x" and all(c in "0123456789abcdefABCDEF" for c in a[2:])


def is_tron(a):
    return len(a) == 34 and a[0] == "T" and all(c in B58 for c in a)


def btc_key(a):
    return a.lower() if a.lower().startswith("bc1") else a


# ---- views derived from the raw transfer lists

def newest(rows):
    """Height descending, ledger order within a height (sorted() is stable)."""
    return sorted(rows, key=lambda r: -r["height"])


def touching(rows, a):
    return newest([r for r in rows if a in (r["from"], r["to"])])


def transfers(rows):
    """USDT-TRC20 events without the approvals, which move nothing."""
    return [r for r in rows if r.get("type", "Transfer") == "Transfer"]


def flows(rows, a):
    """(received, sent) over transfers with from/to/value."""
    return (sum(r["value"] for r in rows if r["to"] == a), sum(r["value"] for r in rows if r["from"] == a))


def btc_txs(a):
    return newest([t for t in LEDGER["btc"] if a in [i[2] for i in t["vin"]] + [o[0] for o in t["vout"]]])


def native(coin, a):
    """(seen, received, sent incl. fees paid, moving txs) of btc / eth / trx / usdt (Omni) for a."""
    if coin == "btc":
        txs = btc_txs(a)
        funded = sum(o[1] for t in txs for o in t["vout"] if o[0] == a)
        spent = sum(i[3] for t in txs for i in t["vin"] if i[2] == a)
        return bool(txs), funded, spent, txs
    if coin == "eth":
        seen = touching(LEDGER["eth"], a)
        ok = [t for t in seen if t["status"] == "ok"]     # a failed tx moves nothing, its fee is still paid
        received, sent = flows(ok, a)
        return bool(seen), received, sent + sum(t["fee"] for t in seen if t["from"] == a), ok
    rows = touching(LEDGER["trx" if coin == "trx" else "omni_usdt"], a)
    moved = rows + (touching(LEDGER["trx_internal"], a) if coin == "trx" else [])   # internal TRX moves the balance too
    return (bool(moved),) + flows(moved, a) + (rows,)


def usdt_balance(rows, a):
    received, sent = flows(rows, a)
    return received - sent


def iso(t):
    return datetime.fromtimestamp(t, timezone.utc).strftime("%Y-%m-%dT%H:%M:%S.000000Z")


def dec(raw, decimals):
    """Whole-coin decimal string without exponent or trailing zeros."""
    s = format(Decimal(raw).scaleb(-decimals), "f")
    return s.rstrip("0").rstrip(".") if "." in s else s


# ---- /blockstream (Esplora)

def esplora_tx(t):
    return {"txid": t["id"], "version": 2, "locktime": 0,
            "vin": [{"txid": p, "vout": n, "is_coinbase": False,
                     "prevout": {"scriptpubkey_address": ad, "value": v}} for p, n, ad, v in t["vin"]],
            "vout": [{"scriptpubkey_address": ad, "value": v} for ad, v in t["vout"]],
            "fee": sum(i[3] for i in t["vin"]) - sum(o[1] for o in t["vout"]),
            "status": {"confirmed": True, "block_height": t["height"], "block_time": t["time"]}}


def blockstream(p, q):
    if len(p) not in (2, 4, 5) or p[0] != "address" or p[2:4] not in ([], ["txs", "chain"]):
        return None
    if not is_btc(p[1]):
        return 400, "Invalid Bitcoin address"
    a = btc_key(p[1])
    txs = btc_txs(a)
    if len(p) == 2:
        funded = [o[1] for t in txs for o in t["vout"] if o[0] == a]
        spent = [i[3] for t in txs for i in t["vin"] if i[2] == a]
        stats = {"funded_txo_count": len(funded), "funded_txo_sum": sum(funded), "spent_txo_count": len(spent),
                 "spent_txo_sum": sum(spent), "tx_count": len(txs)}
        return 200, {"address": p[1], "chain_stats": stats, "mempool_stats": dict.fromkeys(stats, 0)}
    start = 0
    if len(p) == 5:
        ids = [t["id"] for t in txs]
        if p[4] not in ids:
            return 400, "Invalid txid"
        start = ids.index(p[4]) + 1
    return 200, [esplora_tx(t) for t in txs[start:start + BLOCKSTREAM_PAGE]]


# ---- /blockscout (API v2)

def scout_cursor(rows, done):
    last = rows[done - 1]
    return {"block_number": last["height"], "index": done, "items_count": done,
            "inserted_at": iso(last["time"]), "hash": last["id"]}


def scout_page(rows, render, q):
    """A cursor must come back with exactly the values given out; else ValueError -> 422 in the caller."""
    offset = int(q.get("items_count", "0"))
    if offset < 0 or offset > len(rows) or (offset and any(
            q.get(k) != str(v) for k, v in scout_cursor(rows, offset).items())):
        raise ValueError
    page = rows[offset:offset + SCOUT_PAGE]
    nxt = scout_cursor(rows, offset + SCOUT_PAGE) if offset + SCOUT_PAGE < len(rows) else None
    return {"items": [render(r) for r in page], "next_page_params": nxt}


def scout_tx(t):
    return {"hash": t["id"], "block_number": t["height"], "timestamp": iso(t["time"]),
            "from": {"hash": t["from"]}, "to": {"hash": t["to"]}, "value": str(t["value"]),
            "status": t["status"], "fee": {"type": "actual", "value": str(t["fee"])}}


def scout_transfer(t):
    return {"transaction_hash": t["id"], "block_number": t["height"], "timestamp": iso(t["time"]),
            "from": {"hash": t["from"]}, "to": {"hash": t["to"]},
            "total": {"decimals": "6", "value": str(t["value"])},
            "token": {"address_hash": USDT_ETH, "symbol": "USDT", "decimals": "6"},
            "type": "token_transfer", "log_index": t["log_index"]}


def blockscout(p, q):
    if (len(p) not in (2, 3) or p[0] != "addresses"
            or p[2:] not in ([], ["token-balances"], ["transactions"], ["token-transfers"])):
        return None
    if not is_eth(p[1]):
        return 422, {"message": "Invalid parameter(s)"}
    a = p[1].lower()
    seen, received, sent, _ = native("eth", a)
    tokens = touching(LEDGER["eth_usdt"], a)
    try:
        if len(p) == 2:
            if not seen and not tokens:
                return 404, {"message": "Not found"}
            return 200, {"hash": a, "coin_balance": str(received - sent), "is_contract": False}
        if p[2] == "token-balances":
            bal = usdt_balance(tokens, a)
            token = {"address_hash": USDT_ETH, "symbol": "USDT", "name": "Tether USD", "decimals": "6",
                     "type": "ERC-20"}
            return 200, [{"token": token, "value": str(bal), "token_id": None}] if bal else []
        if p[2] == "transactions":
            return 200, scout_page(touching(LEDGER["eth"], a), scout_tx, q)
        wanted = q.get("token", USDT_ETH).lower() == USDT_ETH and "ERC-20" in q.get("type", "ERC-20")
        return 200, scout_page(tokens if wanted else [], scout_transfer, q)
    except ValueError:
        return 422, {"message": "Invalid parameter(s)"}


# ---- /trongrid (v1)

def tron_tx(t):
    if t["kind"] == "internal":     # no raw_data: a contract moved TRX within another transaction
        return {"internal_tx_id": t["id"], "tx_id": t["tx"], "block_timestamp": t["time"] * 1000,
                "from_address": t["from"], "to_address": t["to"],
                "data": {"call_value": {"_": t["value"]}, "note": "63616c6c", "rejected": False}}
    if t["kind"] == "transfer":
        kind, value = "TransferContract", {"amount": t["value"], "owner_address": t["from"], "to_address": t["to"]}
    else:   # the USDT transfer or approve call sent by the owner
        kind, value = "TriggerSmartContract", {"owner_address": t["from"], "contract_address": USDT_TRON}
    return {"txID": t["id"], "blockNumber": t["height"], "block_timestamp": t["time"] * 1000,
            "ret": [{"contractRet": "SUCCESS"}],
            "raw_data": {"contract": [{"type": kind, "parameter": {"value": value}}]}}


def tron_trc20(t):
    return {"transaction_id": t["id"], "block_timestamp": t["time"] * 1000, "from": t["from"], "to": t["to"],
            "type": t.get("type", "Transfer"), "value": str(t["value"]),
            "token_info": {"symbol": "USDT", "address": USDT_TRON, "decimals": 6, "name": "Tether USD"}}


def tron_page(rows, render, q):
    try:
        limit = max(1, min(200, int(q.get("limit", "20"))))
    except ValueError:
        limit = 20
    fp = q.get("fingerprint", "")
    try:
        offset = int(base64.urlsafe_b64decode(fp + "=" * (-len(fp) % 4)).decode().split(":")[1]) if fp else 0
    except (ValueError, IndexError, UnicodeDecodeError):
        return 400, {"success": False, "error": "invalid fingerprint", "statusCode": 400}
    page = rows[offset:offset + limit]
    meta = {"at": int(time.time() * 1000), "page_size": len(page)}
    if offset + limit < len(rows):
        meta["fingerprint"] = base64.urlsafe_b64encode(b"offset:%d" % (offset + limit)).decode().rstrip("=")
    return 200, {"data": [render(r) for r in page], "success": True, "meta": meta}


def trongrid(p, q):
    if len(p) < 3 or p[:2] != ["v1", "accounts"] or p[3:] not in ([], ["transactions"], ["transactions", "trc20"]):
        return None
    a = p[2]
    if not is_tron(a):
        return 400, {"success": False, "error": "invalid address", "statusCode": 400}
    seen, received, sent, moves = native("trx", a)
    events = touching(LEDGER["trx_usdt"], a)
    tokens = transfers(events)
    if len(p) == 3:
        if not seen and not tokens:
            return 200, {"data": [], "success": True, "meta": {"at": int(time.time() * 1000), "page_size": 0}}
        bal = usdt_balance(tokens, a)
        account = {"address": a, "balance": received - sent,
                   "create_time": min(r["time"] for r in moves + tokens) * 1000,
                   "trc20": [{USDT_TRON: str(bal)}] if bal else []}
        return 200, {"data": [account], "success": True, "meta": {"at": int(time.time() * 1000), "page_size": 1}}
    if len(p) == 4:
        rows = [dict(r, kind="transfer") for r in moves] + [dict(r, kind="trigger") for r in events if r["from"] == a]
        if q.get("search_internal", "true") != "false":
            rows += [dict(r, kind="internal") for r in touching(LEDGER["trx_internal"], a)]
        return tron_page(newest(rows), tron_tx, q)
    return tron_page(events if q.get("contract_address", USDT_TRON) == USDT_TRON else [], tron_trc20, q)


# ---- /rates (Binance ticker price)

def rates(p, q):
    if p != ["ticker", "price"]:
        return None
    symbol = q.get("symbol", "")
    if symbol not in LEDGER["prices"]:
        return 400, {"code": -1121, "msg": "Invalid symbol."}
    return 200, {"symbol": symbol, "price": "%.8f" % Decimal(LEDGER["prices"][symbol])}


# ---- /tokenview (vipapi): always HTTP 200, outcome in "code"

COINS = {"btc": ("BTC", is_btc, 8), "eth": ("ETH", is_eth, 18), "trx": ("TRX", is_tron, 6), "usdt": ("USDT", is_btc, 6)}
NO_DATA = {"code": 404, "msg": "无数据", "data": None}


def ok(data):
    return 200, {"code": 1, "msg": "成功", "data": data}


def tv_tx(coin, a, t):
    net, _, d = COINS[coin]
    tx = {"type": "tx", "network": net, "block_no": t["height"], "height": t["height"], "time": t["time"],
          "txid": t["id"]}
    if coin == "btc":
        tx["inputs"] = [{"address": i[2], "value": dec(i[3], d)} for i in t["vin"]]
        tx["outputs"] = [{"address": o[0], "value": dec(o[1], d)} for o in t["vout"]]
    else:
        tx.update({"from": t["from"], "to": t["to"], "value": dec(t["value"], d)})
    return tx


def tokenview(p, q):
    digits = lambda *xs: all(x.isdigit() for x in xs)
    if len(p) == 3 and p[0] in COINS and p[1] == "address":
        kind, coin, a = "detail", p[0], p[2]
    elif len(p) == 5 and p[0] == "address" and p[1] in COINS and digits(p[3], p[4]):
        kind, coin, a, page, size = "history", p[1], p[2], int(p[3]), min(int(p[4]), 50)
    elif len(p) == 5 and p[0] in ("eth", "trx") and p[1:3] == ["address", "tokenbalance"]:
        kind, coin, a, contract = "tokenbalance", p[0], p[3], p[4]
    elif len(p) == 7 and p[0] in ("eth", "trx") and p[1:3] == ["address", "tokentrans"] and digits(p[5], p[6]):
        kind, coin, a, contract, page, size = "tokentrans", p[0], p[3], p[4], int(p[5]), min(int(p[6]), 50)
    else:
        return None
    if q.get("apikey") not in LEDGER["tokenview_keys"]:
        return 200, {"code": 10004, "msg": "apikey 无效", "data": None}
    net, valid, d = COINS[coin]
    if not valid(a):
        return 200, {"code": 40001, "msg": "地址格式错误", "data": None}
    a = a.lower() if coin == "eth" else btc_key(a)
    if kind in ("tokenbalance", "tokentrans"):
        usdt = USDT_ETH if coin == "eth" else USDT_TRON
        held = (contract.lower() if coin == "eth" else contract) == usdt
        rows = transfers(touching(LEDGER["eth_usdt" if coin == "eth" else "trx_usdt"], a)) if held else []
        if kind == "tokenbalance":
            bal = usdt_balance(rows, a)
            info = {"h": usdt, "s": "USDT", "f": "Tether USD", "d": "6"}
            return ok([{"hash": a, "balance": str(bal), "tokenInfo": info}]) if bal else (200, NO_DATA)
        cut = rows[(page - 1) * size:page * size] if page >= 1 and size >= 1 else []
        if not cut:
            return 200, NO_DATA
        return ok([{"txid": t["id"], "height": t["height"], "time": t["time"], "from": t["from"], "to": t["to"],
                    "value": str(t["value"]), "tokenInfo": {"h": usdt, "s": "USDT", "d": "6"}} for t in cut])
    seen, received, sent, txs = native(coin, a)
    if not seen:
        return 200, NO_DATA
    summary = {"type": "address", "network": net, "hash": a, "balance": dec(received - sent, d),
               "receive": dec(received, d), "spend": "-" + dec(sent, d) if sent else "0", "txCount": len(txs)}
    if kind == "detail":
        return ok(summary)
    cut = txs[(page - 1) * size:page * size] if page >= 1 and size >= 1 else []
    return ok([dict(summary, txs=[tv_tx(coin, a, t) for t in cut])]) if cut else (200, NO_DATA)


# ---- HTTP plumbing

ROUTES = {"blockstream": blockstream, "blockscout": blockscout, "trongrid": trongrid, "rates": rates,
          "tokenview": tokenview}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        url = urlsplit(self.path)
        parts = [unquote(s) for s in url.path.split("/") if s]
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        route = ROUTES.get(parts[0]) if parts else None
        answer = route(parts[1:], query) if route else None
        status, body = answer or (404, {"message": "not found"})
        if isinstance(body, str):
            data, ctype = body.encode(), "text/plain; charset=utf-8"
        else:
            data, ctype = json.dumps(body, ensure_ascii=False).encode("utf-8"), "application/json; charset=utf-8"
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18645
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("chain stand-in listening on http://127.0.0.1:%d" % port, flush=True)
    server.serve_forever()
